/*
 * Shows a choice of visible accounts as radio buttons and returns the picked account's id through
 * choosed_account_id. When the form is shown, accounts whose kind report code is in kind_codes are
 * loaded into the "Accounts" table, and one radio button per row is placed in pReports, named r1,
 * r2, and so on, with the account id in Tag. The preset choosed_account_id (or else the first row)
 * is checked. OK or a double-click reads the checked button's Tag back into choosed_account_id and
 * sets DialogResult to OK.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using PluginInterface;

namespace Pos_Move_Butsaalt
{
    /// <summary>
    /// Данс сонгох форм
    /// </summary>
    public partial class FChooseAccount : FormPlugin
    {
        /// <summary>
        /// Сонгосон данс
        /// </summary>
        public int choosed_account_id = -1;
        DataSet ds = new DataSet();

        /// <summary>
        /// 1-based position of the button to pre-check; count holds the number of loaded rows,
        /// which bounds the scan in bOk_Click.
        /// </summary>
        int choosed_index = -1;
        int count = -1;

        /// <summary>
        /// Сонгогдох дансний төрлүүд
        /// </summary>
        public string kind_codes = "'51','50'";

        public FChooseAccount()
        {
            InitializeComponent();
        }

        private void FChooseAccount_Load(object sender, EventArgs e)
        {
        }

        private void FChooseAccount_Shown(object sender, EventArgs e)
        {
            // Each comma-separated code is trimmed, stripped of outer quotes, has inner quotes
            // doubled and is rewrapped, so "'51','50'" stays "'51','50'"; a null list yields "''".
            string safe_codes = string.Join(",", (kind_codes ?? string.Empty).Split(',').Select(k => "'" + k.Trim().Trim('\'').Replace("'", "''") + "'"));

            DBRes.Fill(ds, "SELECT d.account_id,d.account_name,d.is_base,k.report_code FROM dt_account d,dt_account_kind k WHERE d.kind_id=k.kind_id AND k.report_code IN(" + safe_codes + ") AND d.visible", "Accounts");
            this.count = ds.Tables["Accounts"].Rows.Count;

            int aDistance = 42;
            int aFirstTop = 25;
            int aTop = 6;
            int aControlHeight = 21;
            // Stack height without margins; for 3 rows it is 2*(21+6)+21 = 75.
            int aControlTotalHeight = ((this.count - 1) * (aControlHeight + aTop)) + aControlHeight;

            // The list is centred vertically only if the panel is taller than the stack plus two
            // 25-pixel margins; for example, a 301-pixel panel and 75-pixel stack give a top of
            // (301-75)/2 = 113.
            if (pReports.Height > (aControlTotalHeight + (aFirstTop * 2)))
            {
                aFirstTop = (pReports.Height - aControlTotalHeight) / 2;
            }

            int rn = 0;
            foreach (DataRow r in ds.Tables["Accounts"].Rows)
            {
                rn++;

                RadioButton r_item = null;
                // The designer's r1 is reused; buttons for later rows are created here.
                Control control_item = get_control("r" + rn.ToString());

                if (NULL.Contains(control_item))
                {
                    r_item = new RadioButton();
                    r_item.Name = "r" + rn.ToString();
                }
                else
                {
                    r_item = control_item as RadioButton;
                }

                r_item.Left = aDistance;
                r_item.Top = aFirstTop + ((rn - 1) * (aControlHeight + aTop));
                r_item.Parent = pReports;
                r_item.AutoSize = true;
                r_item.Text = r["account_name"].ToString().Trim();
                r_item.Tag = r["account_id"];

                // SetStyle is protected, so reflection turns on the click styles that let the
                // button raise MouseDoubleClick.
                MethodInfo methodItem = typeof(RadioButton).GetMethod("SetStyle", BindingFlags.NonPublic | BindingFlags.Instance);

                if (methodItem != null)
                {
                    methodItem.Invoke(r_item, new object[] { ControlStyles.StandardDoubleClick | ControlStyles.StandardClick, true });
                }

                r_item.MouseDoubleClick += new MouseEventHandler(r_MouseDoubleClick);

                // Only the first row whose id matches the preset account is remembered.
                if (this.choosed_index == -1 && Convert.ToInt32(r["account_id"]) == this.choosed_account_id)
                {
                    this.choosed_index = rn;
                }

            }
            //Эхлэх утга
            if (this.choosed_index == -1)
            {
                this.choosed_index = 1;
            }
            RadioButton r2 = get_control("r" + this.choosed_index.ToString()) as RadioButton;
            r2.Checked = true;
            r2.Select();
        }

        private Control get_control(string name)
        {
            Control ret = null;
            foreach (Control c in pReports.Controls)
            {
                if (c.Name == name)
                {
                    ret = c;
                    break;
                }
            }
            return ret;
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // Buttons are found by their generated names r1..r{count}, and the first checked one
            // supplies the id.
            for (int i = 1; i <= this.count; i++)
            {
                RadioButton rr = get_control("r" + i.ToString()) as RadioButton;
                if (rr.Checked)
                {
                    this.choosed_account_id = Convert.ToInt32(rr.Tag); break;
                }
            }

            this.DialogResult = DialogResult.OK;
        }

        private void r_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click goes through the same path as OK, so it confirms the clicked choice
            // immediately.
            bOk_Click(null, null);
        }
    }
}
