/*
 * Starts the WPF application by setting the thread culture to Turkish and loading a
 * Base64-encoded, serialized configuration file from the program folder into
 * BaseClass.MConfigClass. It then checks that a SQL Server connection built from that
 * configuration can open. The login window becomes the start-up page only when both steps succeed;
 * otherwise an alert is shown and the application shuts down with exit code 110.
 */
using VelteRel.DAL;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Windows;

namespace VelteRel.Wpf
{
    public partial class App : Application
    {
        public Classes.Genel Genel;

        public App()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("tr-TR");
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("tr-TR");
            Genel = new Classes.Genel();

            string filePath = AppDomain.CurrentDomain.BaseDirectory + "/MConfig.cfg";
            if (File.Exists(filePath))
            {
                using (StreamReader sr = new StreamReader(filePath))
                {
                    string config = sr.ReadToEnd();
                    // The file text is Base64-decoded and then deserialized, so a malformed file
                    // throws out of this constructor.
                    BaseClass.MConfigClass = Base64Prosess.Deserialize<MConfigClass>(Base64Prosess.Base64Decode(config));
                }
            }
            else
            {
                // A null configuration makes the check below skip the connection test, because
                // Shutdown does not stop this constructor from running to its end.
                BaseClass.MConfigClass = null;

                JalmevexMessageBox.Alert("MConfig.cfg Dosyası Bulunamadı..");
                Environment.ExitCode = 110;
                Shutdown();
            }
            if (BaseClass.MConfigClass != null)
            {
                if (!TestConnection())
                {
                    JalmevexMessageBox.Alert("Veritabanı Bağlantı Hatası");
                    Environment.ExitCode = 110;
                    Shutdown();
                }
                else
                {
                    // The start-up page is set only after a successful test, so the login screen
                    // opens only when the database is reachable.
                    Application.Current.StartupUri = new Uri("LoginScreen.xaml", UriKind.RelativeOrAbsolute);
                }
                DevExpress.Utils.Localization.XtraLocalizer<DevExpress.Xpf.Core.DXMessageBoxStringId>.SetActiveLocalizerProvider(
                new DevExpress.Utils.Localization.Internal.DefaultActiveLocalizerProvider<DevExpress.Xpf.Core.DXMessageBoxStringId>(new CustomDXMEssageBoxLocalizeer()));
            }
           
        }

        /// <summary>
        /// Builds a connection string from the loaded configuration with a 10-second connect
        /// timeout and returns whether Open succeeds; any exception yields false. MConfigClass must
        /// be non-null.
        /// </summary>
        private bool TestConnection()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = BaseClass.MConfigClass.SqlServer;
            builder.InitialCatalog = BaseClass.MConfigClass.Database;
            builder.PersistSecurityInfo = true;
            builder.UserID = BaseClass.MConfigClass.Username;
            builder.Password = BaseClass.MConfigClass.Password;
            builder.MultipleActiveResultSets = true;
            builder.ConnectTimeout = 10;
            string connectionInfo = builder.ConnectionString;

            using (SqlConnection connection = new SqlConnection(connectionInfo))
            {
                try
                {
                    connection.Open();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

       

        public class CustomDXMEssageBoxLocalizeer : DevExpress.Xpf.Core.DXMessageBoxLocalizer
        {
            protected override void PopulateStringTable()
            {
                // The base table is filled first so that only these four button captions are
                // overridden.
                base.PopulateStringTable();
                base.AddString(DevExpress.Xpf.Core.DXMessageBoxStringId.Ok, "Tamam");
                base.AddString(DevExpress.Xpf.Core.DXMessageBoxStringId.Cancel, "İptal");
                base.AddString(DevExpress.Xpf.Core.DXMessageBoxStringId.No, "Hayır");
                base.AddString(DevExpress.Xpf.Core.DXMessageBoxStringId.Yes, "Evet");
            }
        }

        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
          var hata=  e.Exception;
            var inner = hata.InnerException;
            // The null-conditional on inner leaves that part blank when there is no inner
            // exception.
            string m = $"{hata?.Message}\n\nInner Exception:\n{inner?.Message}";

            JalmevexMessageBox.Alert(m);
           
            // Marking the exception as handled keeps the application running after the alert.
            e.Handled = true;
        }
    }
}
