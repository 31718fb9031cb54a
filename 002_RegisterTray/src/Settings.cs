/*
 * Edits the program's settings row: server and catalogue, four program paths, the all-users choice
 * with an optional user id, and whether several instances may run. Settings_Load fills the editors
 * from the row returned by LoadSetting.Load, and Settings_Shown then marks the form as loaded;
 * only after that do radio-button changes run the login check. OnPreValidate copies the editors
 * back into the row and writes the whole dataset, with its schema, to Settings.xml beside the
 * executable, the same file Program.MutexMode reads at startup. The connection test and the
 * user-name lookup both connect with the editors' current text, not the saved row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;

using Cobra.Base;
using Cobra.Util;
using Cobra.Custom;



namespace RegisterTray
{
    public partial class Settings : DialogBase
    {
        /// <summary>
        /// Set in Settings_Load; every later handler reads and writes the settings through this
        /// row.
        /// </summary>
        private SettingsDataSet.SettingsRow row = null;

        /// <summary>
        /// Set to the loaded server and catalogue in Settings_Load.
        /// </summary>
        private string oldServer = string.Empty;
        private string oldCatalog = string.Empty;

        private string newServer = string.Empty;
        private string newCatalog = string.Empty;

        /// <summary>
        /// Stays false until Settings_Shown, so radio changes made while loading don't start a
        /// login check.
        /// </summary>
        private bool isLoaded = false;

        public Settings()
        {
            InitializeComponent();
        }

        private void Settings_Load(object sender, EventArgs e)
        {
            // Megjelenítjük a Settings.xml-ben tárolt paramétereket
            row = LoadSetting.Load(settingsDataSet);

            // Null columns leave their editor at its default value.
            if (!row.IsServerNameNull())
            {
                serverEdit.Value = newServer = oldServer = row.ServerName;
            }

            if (!row.IsCatalogNameNull())
            {
                catalogEdit.Value = newCatalog = oldCatalog = row.CatalogName;
            }

            if (!row.IsRegistrarProgramPathNull())
                RegistrarPathEdit.Value = row.RegistrarProgramPath;

            if (!row.IsAdminProgramPathNull())
                AdminPathEdit.Value = row.AdminProgramPath;

            if (!row.IsDbCreatorProgramPathNull())
                DbCreatorPathEdit.Value = row.DbCreatorProgramPath;

            if (!row.IsMessageCenterProgramPathNull())
                MessageCenterPathEdit.Value = row.MessageCenterProgramPath;

            // Setting both buttons raises AllUserRadioBtn_CheckedChanged, which returns at once
            // because isLoaded is still false.
            this.AllUserRadioBtn.Checked = row.IsAllUser;

            this.SelectedUserRadioBtn.Checked = !row.IsAllUser;

            this.MutexModeCheckBox.Checked = row.IsMutexMode;

            // A saved user id above zero opens a database connection during load to show that
            // user's name; on failure the default label stays.
            if (row.UserId > 0)
                this.SelectedUserRadioBtn.Text = GetUserName();
        }

        private void Settings_Shown(object sender, EventArgs e)
        {
            // Focus goes to the test button only when both server and catalogue already have text.
            if (!String.IsNullOrEmpty(serverEdit.Value.ToString()) && !String.IsNullOrEmpty(catalogEdit.Value.ToString()))
            {
                ConnectionTestBtn.Focus();
            }

            isLoaded = true;
        }

        protected override void OnPreValidate()
        {
            // A null editor is stored as an empty string, so the saved column is never left null
            // by this method.
            if (serverEdit.DataField.IsNull)
            {
                row.ServerName = String.Empty;
            }
            else
            {
                row.ServerName = serverEdit.Value.ToString();
            }

            if (catalogEdit.DataField.IsNull)
            {
                row.CatalogName = String.Empty;
            }
            else
            {
                row.CatalogName = catalogEdit.Value.ToString();
            }

            if (RegistrarPathEdit.DataField.IsNull)
            {
                row.RegistrarProgramPath = String.Empty;
            }
            else
            {
                row.RegistrarProgramPath = RegistrarPathEdit.Value.ToString();
            }
            
            if (MessageCenterPathEdit.DataField.IsNull)
            {
                row.MessageCenterProgramPath = String.Empty;
            }
            else
            {
                row.MessageCenterProgramPath = MessageCenterPathEdit.Value.ToString();
            }

            if (AdminPathEdit.DataField.IsNull)
            {
                row.AdminProgramPath = String.Empty;
            }
            else
            {
                row.AdminProgramPath = AdminPathEdit.Value.ToString();
            }

            if (DbCreatorPathEdit.DataField.IsNull)
            {
                row.DbCreatorProgramPath = String.Empty;
            }
            else
            {
                row.DbCreatorProgramPath = DbCreatorPathEdit.Value.ToString();
            }

            // UserId is not copied here; AllUserRadioBtn_CheckedChanged writes it straight into
            // the row.
            row.IsAllUser = this.AllUserRadioBtn.Checked;

            row.IsMutexMode = this.MutexModeCheckBox.Checked;

            // Szerver, Adatbázis és bejelentkezés mentése fájlba Settings.xml-be
            string path = Path.GetDirectoryName(Application.ExecutablePath) + "\\Settings.xml";
            StringWriter stringWriter = new StringWriter();
            // WriteSchema puts the schema in the file, so the later read in Program.MutexMode can
            // rebuild the table.
            settingsDataSet.WriteXml(stringWriter, XmlWriteMode.WriteSchema);

            try
            {
                File.WriteAllText(path, stringWriter.ToString());
            }
            catch (Exception f)
            {
                // Any write failure is rethrown with a message, keeping the original exception as
                // the inner one.
                throw new Exception("Adatmentési hiba!", f);
            }
        }
        /// <summary>
        /// Left empty: the dataset's changes are not committed here, and saving to disk happens in
        /// OnPreValidate.
        /// </summary>
        protected override void AcceptChanges()
        {
        }

        protected override void RejectChanges()
        {
            // Returns the dataset's rows to their last accepted values.
            settingsDataSet.RejectChanges();
        }

        protected override bool HasChanges()
        {
            // Called before the check so an edit still open in settingsBindingSource can reach the
            // dataset.
            Developer.EndEditBinding(settingsBindingSource);

            return settingsDataSet.HasChanges();
        }

        /// <summary>
        /// Opens a new connection using the server and catalogue currently in the editors and
        /// returns the full name for row.UserId. Falls back to the default label when no user row
        /// is found or the connection fails.
        /// </summary>
        private String GetUserName()
        {
            // Uses the editors' current text, so it can differ from the server and catalogue saved
            // in the row.
            System.Data.SqlClient.SqlConnection conn = new ConnectionConfig()
            {
                ServerName = this.serverEdit.Value.ToString(),
                CatalogName = this.catalogEdit.Value.ToString()
            }.GetConnectionString();

            try
            {
                conn.Open();

                contoUserTableAdapter.Connection = conn;
                // ClearBeforeFill is set, so after this the table holds only the rows returned for
                // this user id.
                contoUserTableAdapter.Fill(this.mainFormDataSet.ContoUser, row.UserId);
            }
            catch
            {
                // Hibás szerver vagy adatbázis: marad az alap felirat
                return "Választott felhasználó";
            }
            finally
            {
                // Runs on success and on failure, so the connection is closed before either
                // return.
                conn.Close();
            }

            // The first returned row's FullName becomes the radio button label.
            if (this.mainFormDataSet.ContoUser.Rows.Count > 0)
                return this.mainFormDataSet.ContoUser.Rows[0][this.mainFormDataSet.ContoUser.FullNameColumn].ToString();
            else
                return "Választott felhasználó";
        }

        private void ConnectionTestBtn_Click(object sender, EventArgs e)
        {
            try
            {
                ConnectionConfig cc = new ConnectionConfig()
                {
                    ServerName = this.serverEdit.Value.ToString(),
                    CatalogName = this.catalogEdit.Value.ToString()
                };

                System.Data.SqlClient.SqlConnection con = cc.GetConnectionString();

                // The connection is only opened and closed; any exception in building or opening
                // it shows the failure message.
                con.Open();
                con.Close();

                CMessageBox.Warning(this, "Adatbázis azonosítás sikeres!");
            }
            catch
            {
                CMessageBox.Warning(this, "Hibás adatbázis azonosítás!");
            }
        }

        private void AllUserRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoaded)
                return;

            // Checking All resets UserId to 0 and restores the default label.
            if (this.AllUserRadioBtn.Checked)
            {
                row.UserId = 0;
                this.SelectedUserRadioBtn.Text = "Választott felhasználó";
            }
            else
            {
                Lorlalia.Login.CheckUser checkUser = new Lorlalia.Login.CheckUser();

                // The id returned by Check is stored as given; values below 1 are handled as a
                // failed login below.
                row.UserId = checkUser.Check(serverEdit.Value.ToString(), catalogEdit.Value.ToString());

                this.SelectedUserRadioBtn.Text = GetUserName();
                
                if (row.UserId < 1)
                {
                    CMessageBox.Warning(this, "Hibás név vagy jelszó.");

                    // Raises this handler again with All checked, which sets UserId back to 0 and
                    // the default label, replacing the name just shown.
                    this.AllUserRadioBtn.Checked = true;
                }
            }
        }

        private void RegistrarPathEdit_EditLookup(object sender, EventArgs e)
        {
            RegistrarPathEdit.Value = ProgramPath();
        }

        private void AdminPathEdit_EditLookup(object sender, EventArgs e)
        {
            AdminPathEdit.Value = ProgramPath();
        }

        private void DbCreatorPathEdit_EditLookup(object sender, EventArgs e)
        {
            DbCreatorPathEdit.Value = ProgramPath();
        }

        private void MessageCenterPathEdit_EditLookup(object sender, EventArgs e)
        {
            MessageCenterPathEdit.Value = ProgramPath();
        }

        /// <summary>
        /// Returns the chosen exe path, or an empty string on cancel, which the lookup handlers
        /// then put into their editor.
        /// </summary>
        public string ProgramPath()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "program files (*.exe)|*.exe";
            ofd.DefaultExt = "exe";

            if (ofd.ShowDialog() == DialogResult.OK)
                return ofd.FileName;
            else
                return String.Empty;
        }
    }
}
