// Stand-in for the host's EBarimt_Staffs library (VAT receipt services), written from this code's
// calls: Manage.btnReturnVat_Click calls Actions.ReturnBill(billNumber, Conn, null, note) and reads
// is_succeeded and msg of the VAT_Common_Output it returns. No network: returning a receipt is
// recorded in the database only (th_IncomeM_Portal_u_RenvoVik.vat_returned / vat_return_note).
using System;
using System.Data;
using System.Data.SqlClient;

namespace EBarimt_Staffs
{
    /// <summary>Outcome of a VAT service call.</summary>
    public class VAT_Common_Output
    {
        public bool is_succeeded;
        public string msg = string.Empty;
    }

    public static class Actions
    {
        /// <summary>
        /// Marks receipt <paramref name="bill"/> as returned, keeping <paramref name="note"/>.
        /// Runs on <paramref name="conn"/> (opened for the call if closed), inside
        /// <paramref name="trans"/> when one is given. Fails, with a message, for an empty or unknown
        /// receipt number, an already returned receipt, or a database error; never throws.
        /// </summary>
        public static VAT_Common_Output ReturnBill(string bill, SqlConnection conn, SqlTransaction trans, string note)
        {
            if (string.IsNullOrWhiteSpace(bill))
                return Fail("No receipt number was given.");
            if (conn == null)
                return Fail("No database connection.");

            bool opened = false;
            try
            {
                if (conn.State != ConnectionState.Open) { conn.Open(); opened = true; }

                int changed;
                using (var cmd = new SqlCommand(
                    "UPDATE th_IncomeM_Portal_u_RenvoVik SET vat_returned = 1, vat_return_note = @note"
                    + " WHERE bill_num = @bill AND isnull(vat_returned,0) = 0", conn, trans))
                {
                    cmd.Parameters.Add("@note", SqlDbType.NVarChar, 200).Value = (object)note ?? DBNull.Value;
                    cmd.Parameters.Add("@bill", SqlDbType.NVarChar, 50).Value = bill;
                    changed = cmd.ExecuteNonQuery();
                }
                if (changed > 0)
                    return new VAT_Common_Output { is_succeeded = true, msg = "Receipt '" + bill + "' was returned." };

                int known;
                using (var cmd = new SqlCommand(
                    "SELECT count(*) FROM th_IncomeM_Portal_u_RenvoVik WHERE bill_num = @bill", conn, trans))
                {
                    cmd.Parameters.Add("@bill", SqlDbType.NVarChar, 50).Value = bill;
                    known = Convert.ToInt32(cmd.ExecuteScalar());
                }
                return Fail(known == 0
                    ? "Receipt '" + bill + "' was not found."
                    : "Receipt '" + bill + "' has already been returned.");
            }
            catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException)
            {
                return Fail(ex.Message);
            }
            finally
            {
                if (opened) conn.Close();
            }
        }

        static VAT_Common_Output Fail(string msg)
        {
            return new VAT_Common_Output { is_succeeded = false, msg = msg };
        }
    }
}
