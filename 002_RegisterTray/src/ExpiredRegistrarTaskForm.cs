using System;
using System.Data.SqlClient;
using Cobra.Base;

namespace RegisterTray
{
    /// <summary>
    /// A beállított felhasználó mai napig lejárt iktatási teendőinek listája.
    /// </summary>
    public partial class ExpiredRegistrarTaskForm : BaseForm
    {
        /// <summary>
        /// Demo módban nem listázunk teendőket, csak jelezzük a demo módot.
        /// </summary>
        private bool isDemo = true;

        public ExpiredRegistrarTaskForm(bool isDemo)
        {
            InitializeComponent();
            this.isDemo = isDemo;
        }

        private void ExpiredRegistrarTaskForm_Load(object sender, EventArgs e)
        {
            if (isDemo)
            {
                demoLabel.Visible = true;
                return;
            }

            // Szerver, adatbázis és felhasználó a Settings.xml-ből
            SettingsDataSet.SettingsRow row = LoadSetting.Load(settingsDataSet);

            ConnectionConfig connectionConfig = new ConnectionConfig();
            connectionConfig.ServerName = row.ServerName;
            connectionConfig.CatalogName = row.CatalogName;
            SqlConnection connection = connectionConfig.GetConnectionString();

            try
            {
                registrarTaskTableAdapter.Connection = connection;
                registrarTaskTableAdapter.Fill(mainFormDataSet.RegistrarTask, DateTime.Today, row.UserId);
            }
            catch (Exception ex)
            {
                CMessageBox.Warning(this, "Adatbetöltési hiba!", ex.Message);
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
