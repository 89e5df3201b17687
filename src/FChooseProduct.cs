/*
 * Lists the lines of one document in a read-only grid and accepts OK only while a line is focused.
 * butsaalt_pos_full_id must be set before the form is shown, because the Shown handler queries
 * with it, and the grid view is public so the caller can read the chosen row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using PluginInterface;

namespace Pos_Move_Butsaalt
{
    /// <summary>
    /// ДДТД-ийн мөр сонгох форм
    /// </summary>
    public partial class FChooseProduct : FormPlugin
    {
        public string full_id = String.Empty;
        public DateTime systemdate = DateTime.Now;
        /// <summary>
        /// Мөрүүд нь жагсах ДДТД
        /// </summary>
        public string butsaalt_pos_full_id = String.Empty;
        DataSet ds = new DataSet();

        public FChooseProduct()
        {
            InitializeComponent();
        }

        private void FChooseProduct_Shown(object sender, EventArgs e)
        {
            DBRes.AddParam(new SqlParameter("@bill_num", SqlDbType.NVarChar, 50)).Value = butsaalt_pos_full_id;
            DBRes.Fill(ds, "select num, good_code, good_name, Cnt, Amount from itm_ConsumeD_Portal_u_RenvoVik where bill_num=@bill_num order by num", "Lines");
            gcGridLines.DataSource = ds.Tables["Lines"];
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // The caller copies the focused line, so OK needs one.
            if (gvGridLines.FocusedRowHandle < 0)
            {
                return;
            }
            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            this.DialogResult = DialogResult.OK;
        }

        private void gcGridLines_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click that passes this check goes through the same OK rule, so it does
            // nothing while no row is focused.
            if (_static._MouseCheck(e, gvGridLines))
            {
                bOk_Click(null, null);
            }
        }
    }
}
