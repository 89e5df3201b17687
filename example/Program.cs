// The start: a short host program that does the host's part and no more. It reads its settings,
// opens the connection, sets the host's statics and runs PMain.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data.SqlClient;
using System.Windows.Forms;
using PluginInterface;

namespace Example
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(Open(ConfigurationManager.AppSettings));
        }

        /// <summary>Does the host's part with the given settings and creates PMain.</summary>
        public static Pos_Move_Butsaalt.PMain Open(NameValueCollection settings)
        {
            SqlConnection conn = new SqlConnection(settings["ConnectionString"]);
            conn.Open();
            FormPlugin.DBRes.Conn = conn;
            FormPlugin.UserID = int.Parse(settings["UserID"]);
            FormPlugin.UserRights.isEditable = bool.Parse(settings["isEditable"]);
            FormPlugin.UserRights.isBatlah = bool.Parse(settings["isBatlah"]);
            FormPlugin.UserRights.isDeletable = bool.Parse(settings["isDeletable"]);
            FormPlugin.UserRights.is_can_see_cost = bool.Parse(settings["is_can_see_cost"]);
            FormPlugin.UserRights.is_can_repair_others = bool.Parse(settings["is_can_repair_others"]);
            FormPlugin.DefaultSettings.is_OF_DB = bool.Parse(settings["is_OF_DB"]);
            FormPlugin.DefaultSettings.PrinterPaperWidth = int.Parse(settings["PrinterPaperWidth"]);
            FormPlugin.DefaultSettings.active_warehouse_id = int.Parse(settings["active_warehouse_id"]);
            FormPlugin.DefaultSettings.IsRequirePartnerOnZeeleer = bool.Parse(settings["IsRequirePartnerOnZeeleer"]);
            FormPlugin.DefaultSettings.is_enable_VAT = bool.Parse(settings["is_enable_VAT"]);

            Pos_Move_Butsaalt.PMain form = new Pos_Move_Butsaalt.PMain();
            form.Conn = conn;
            return form;
        }
    }
}
