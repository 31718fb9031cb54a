/*
 * Runs as a hidden window that keeps an icon in the notification area, watches a database for
 * overdue registration tasks and launches the related programs from the icon's menu. The form's
 * Load event reads Settings.xml through LoadSetting.Load into the shared row field, then decides
 * demo mode from the licence. After the form is shown and hidden, it checks for overdue tasks for
 * the configured user and switches the icon, tooltip and balloon to match. The menu items for the
 * external programs are enabled only while their configured paths exist on disk. These items are
 * refreshed again after the Settings dialog closes.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Cobra.Base;
using RegisterTray.Properties;

namespace RegisterTray
{
    public class MainForm : BaseForm
    {
        #region Members

        /// <summary>
        /// Created in InitTrayIcon and made visible in OnShown; its icon and text always reflect
        /// the result of the most recent overdue-task check.
        /// </summary>
        private NotifyIcon trayIcon;
        /// <summary>
        /// Built in InitContextMenu; items that are later switched on and off get a Name so they
        /// can be looked up by key in CheckRegistrarProgramPath.
        /// </summary>
        private ContextMenu trayMenu;

        /// <summary>
        /// Holds the RegistrarTask table that each overdue check fills; its row count drives the
        /// icon, balloon and tooltip.
        /// </summary>
        private MainFormDataSet mainFormDataSet = new MainFormDataSet();
        /// <summary>
        /// Only the task adapter is used; it is filled with a date and a user id to find overdue
        /// tasks.
        /// </summary>
        private MainFormDataSetTableAdapters.RegistrarFileTableAdapter registrarFileTableAdapter = new RegisterTray.MainFormDataSetTableAdapters.RegistrarFileTableAdapter();
        /// <summary>
        /// Its Connection is replaced with a freshly opened connection on every
        /// CheckExpiredRegistrarTask call.
        /// </summary>
        private MainFormDataSetTableAdapters.RegistrarTaskTableAdapter registrarTaskTableAdapter = new RegisterTray.MainFormDataSetTableAdapters.RegistrarTaskTableAdapter();
        private MainFormDataSetTableAdapters.ContoUserTableAdapter contoUserTableAdapter = new RegisterTray.MainFormDataSetTableAdapters.ContoUserTableAdapter();

        /// <summary>
        /// Passed to every LoadSetting.Load call, which adds or clears rows in its Settings table
        /// and returns the row in use.
        /// </summary>
        private SettingsDataSet settingsDataSet = new SettingsDataSet();

        /// <summary>
        /// Current settings row; null until MainForm_Load runs, then replaced on every reload
        /// (load, settings dialog, path check), so it always reflects Settings.xml at the last
        /// reload.
        /// </summary>
        private SettingsDataSet.SettingsRow row = null;

        private SqlConnectionStringBuilder ConnectionStringBuilder = new SqlConnectionStringBuilder();

        /// <summary>
        /// Consulted before any database work in the menu handlers and the overdue check; if the
        /// tables are missing, the work is skipped.
        /// </summary>
        private CheckRegisterBookTables checkTables = new CheckRegisterBookTables();

        /// <summary>
        /// License
        /// </summary>
        private MiraRix.Licence.LicenceInformation licenceInformation = new MiraRix.Licence.LicenceInformation();

        /// <summary>
        /// Is Demo?
        /// </summary>
        private bool isDemo = true;

        /// <summary>
        /// Stays null, so the Dispose override does nothing extra for it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion Members

        #region Constructor
        /// <summary>
        /// The context menu must exist before InitTrayIcon, because the tray icon takes the
        /// trayMenu reference at that point; with the order reversed the icon would get a null
        /// menu.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            InitContextMenu();
            InitTrayIcon();
        }
        #endregion Constructor

        #region Event
        /// <summary>
        /// Runs from base.OnLoad, so it completes before OnShown; the first overdue check therefore
        /// already has row and isDemo set.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            row = LoadSetting.Load(settingsDataSet);
            // If the licence cannot be loaded, isDemo keeps its initial value true, which later
            // disables the overdue check entirely.
            if (licenceInformation.Loaded())
            {
                isDemo = !licenceInformation.IsTrayProgram;
            }
            // Also reloads the settings, so row is read a second time here, and it sets the
            // enabled state of the program menu items.
            CheckRegistrarProgramPath();
        }

        /// <summary>
        /// Form látszódásakor
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The icon appears before the form hides itself, so the application remains reachable
            // through the tray menu.
            trayIcon.Visible = true;
            Visible = false;
            ShowInTaskbar = false;

            // Waits five seconds, then runs the overdue check once; later checks happen only after
            // the Settings dialog is confirmed.
            Thread.Sleep(5000);
            CheckExpiredRegistrarTask();
        }

        /// <summary>
        /// Form betöltéskor
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        #endregion Event

        #region Tray

        /// <summary>
        /// Tálca beállítása
        /// </summary>
        private void InitTrayIcon()
        {
            trayIcon = new NotifyIcon();
            trayIcon.Text = "Nincs lejárt iktatási teendő határidő";
            // Starting state before any check has run: the OK icon and a tooltip saying no
            // deadline has expired.
            trayIcon.Icon = Properties.Resources.ContractTray_Ok;
            trayIcon.ContextMenu = trayMenu;
            trayIcon.BalloonTipClicked += new EventHandler(TrayIcon_BalloonTipClicked);
        }

        /// <summary>
        /// Tray Buborék beállításainak eseménye
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TrayIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            // Opens the list without the settings and table checks that the Open menu item
            // performs. A balloon only appears after a successful check has found rows, so those
            // conditions already held at that point.
            ExpiredRegistrarTaskForm expiredRegistrarTaskForm = new ExpiredRegistrarTaskForm(isDemo);
            expiredRegistrarTaskForm.Show();
        }

        #endregion Tray

        #region Context Menu

        private void InitContextMenu()
        {
            trayMenu = new ContextMenu();

            /// Iktatás kezelő program indítása
            MenuItem startRegisterBookMenuItem = trayMenu.MenuItems.Add("Iktatás kezelő program indítása", new EventHandler(StartRegistrarProgram_Click));
            // The name is the key used by CheckRegistrarProgramPath to enable or disable this
            // item.
            startRegisterBookMenuItem.Name = "startRegistrarProgramMenuItem";

            /// -
            trayMenu.MenuItems.Add("-");

            /// Iktatás kezelése
            MenuItem openRegistrarTrayMenuItem = trayMenu.MenuItems.Add("Megnyitás", new EventHandler(OpenRegistrarTray_Click));
            openRegistrarTrayMenuItem.Name = "openRegistrarTrayMenuItem";
            // Marks Open as the menu's default item, which the menu displays in bold.
            trayMenu.MenuItems["openRegistrarTrayMenuItem"].DefaultItem = true;

            /// -
            trayMenu.MenuItems.Add("-");

            /// Beállítások
            MenuItem settingMenuItem = trayMenu.MenuItems.Add("Beállítások", new EventHandler(SettingRegistrarTray_Click));
            settingMenuItem.Name = "settingMenuItem";

            /// Kiszolgáló programok indítása
            MenuItem serviceProgramsMenuItem = trayMenu.MenuItems.Add("Kiszolgáló programok intítása");
            // This parent item has no click handler; it only groups the three service program
            // items below, which are added through a lookup by its name.
            serviceProgramsMenuItem.Name = "serviceProgramsMenuItem";

            MenuItem adminMenuItem = trayMenu.MenuItems["serviceProgramsMenuItem"].MenuItems.Add("Felhasználó kezelő", new EventHandler(AdminRegistrarTray_Click));
            adminMenuItem.Name = "adminMenuItem";

            MenuItem dbCreatorMenuItem = trayMenu.MenuItems["serviceProgramsMenuItem"].MenuItems.Add("Adatbázis kezelő", new EventHandler(DbCreatorRegistrarTray_Click));
            dbCreatorMenuItem.Name = "dbCreatorMenuItem";

            MenuItem messageCenterMenuItem = trayMenu.MenuItems["serviceProgramsMenuItem"].MenuItems.Add("Üzenetközpont", new EventHandler(MessageCenterRegistrarTray_Click));
            messageCenterMenuItem.Name = "messageCenterMenuItem";

            /// -
            trayMenu.MenuItems.Add("-");

            /// Névjegy
            MenuItem aboutMenu = new MenuItem("Névjegy", new EventHandler(AboutContractTray_Click));
            // The About and licence items get no Name because they are never switched off.
            trayMenu.MenuItems.Add(aboutMenu);

            /// Licence ellenőrzés
            MenuItem licenceMenu = new MenuItem("Licence ellenőrzés", new EventHandler(CheckLicence_Click));
            trayMenu.MenuItems.Add(licenceMenu);

            /// -
            trayMenu.MenuItems.Add("-");

            /// Kilépés
            MenuItem exitMenuItem = trayMenu.MenuItems.Add("Kilépés", new EventHandler(ExitRegistrarTray_Click));
            exitMenuItem.Name = "exitMenuItem";
        }

        #region Kiszolgáló programok indítása menüpont eseménye
        #region Felhasználó kezelő program indítása
        private void AdminRegistrarTray_Click(object sender, EventArgs e)
        {
            // The path comes from the current settings row. StartProgram returns silently if the
            // path is empty, although the menu item is already disabled in that case.
            StartProgram(row.AdminProgramPath);
        }
        #endregion Felhasználó kezelő program indítása

        #region Adatbázis kezelő program
        private void DbCreatorRegistrarTray_Click(object sender, EventArgs e)
        {
            StartProgram(row.DbCreatorProgramPath);
        }
        #endregion Adatbázis kezelő program

        #region Üzenetközpont indítása
        private void MessageCenterRegistrarTray_Click(object sender, EventArgs e)
        {
            StartProgram(row.MessageCenterProgramPath);
        }
        #endregion Üzenetközpont indítása
        #endregion Kiszolgáló programok indítása menüpont eseménye

        /// <summary>
        /// Iktatás kezelő program indítása menüpont eseménye
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartRegistrarProgram_Click(object sender, EventArgs e)
        {
            try
            {
                // No empty-path guard is needed here: CheckRegistrarProgramPath enables this item
                // only when the path is non-empty and the file exists. A launch failure is still
                // reported as a warning.
                System.Diagnostics.Process.Start(row.RegistrarProgramPath);
            }
            catch (Exception ex)
            {
                CMessageBox.Warning(this, "Programindítási hiba!", ex.Message);
            }
        }

        /// <summary>
        /// Iktatás kezelése menüpont metódusa
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenRegistrarTray_Click(object sender, EventArgs e)
        {
            // Stops unless both the server name and the catalog name are set, as
            // CheckExpiredRegistrarTask needs both.
            if (row == null || row.IsCatalogNameNull() || row.IsServerNameNull())
            {
                CMessageBox.Warning(this, "Szerver- és/vagy adatbázis név nincs beállítva!");
                return;
            }

            // Shown only when the tables exist; each click creates a new, non-modal list window.
            if (!checkTables.IsExistRegistrarTables())
            {
                CMessageBox.Warning(this, "Az adatbázisban nincsenek kintlévőségi adatokhoz tartozó táblák!");
                return;
            }

            ExpiredRegistrarTaskForm expiredRegistrarTaskForm = new ExpiredRegistrarTaskForm(isDemo);
            expiredRegistrarTaskForm.Show();
        }

        /// <summary>
        /// Beállítások menüpont eseménye
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SettingRegistrarTray_Click(object sender, EventArgs e)
        {
            Settings settings = new Settings();
            // Settings and tables are re-examined only when the dialog returns OK; a cancelled
            // dialog leaves row as it was until the path check below.
            if (settings.ShowDialog() == DialogResult.OK)
            {
                row = LoadSetting.Load(settingsDataSet);

                if (!checkTables.IsExistRegistrarTables())
                {
                    // With no tables there is nothing to check, so the icon falls back to OK
                    // rather than keeping a stale expired state.
                    trayIcon.Icon = Properties.Resources.ContractTray_Ok;
                    CMessageBox.Warning(this, "Az adatbázisban nincsenek iktatási adatokhoz tartozó táblák!");
                }
                else
                {
                    CheckExpiredRegistrarTask();
                }
            }

            // Runs whatever the dialog result, reloading settings once more and re-evaluating
            // which program items are enabled.
            CheckRegistrarProgramPath();
        }

        /// <summary>
        /// Licence ellenörzés menüpont eseménye
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckLicence_Click(object sender, EventArgs e)
        {
            string directory = Path.GetDirectoryName(Application.ExecutablePath);
            // The licence viewer is given the executable's directory, the same folder LoadSetting
            // uses for Settings.xml.
            var licenceViewForm = new MiraRix.Licence.LicenceViewForm(directory);
            licenceViewForm.Show();
        }

        /// <summary>
        /// Névjegy menüpont eseménye
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AboutContractTray_Click(object sender, EventArgs e)
        {
            About formAbout = new About();
            formAbout.ShowDialog();
        }

        /// <summary>
        /// Kilépés menüpont eseménye
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExitRegistrarTray_Click(object sender, EventArgs e)
        {
            // Disposing the icon before closing removes it from the notification area at once,
            // instead of leaving a dead icon behind.
            trayIcon.Dispose();
            Close();
        }

        /// <summary>
        /// Program indítása
        /// </summary>
        /// <param name="ProgramPath"></param>
        private void StartProgram(string ProgramPath)
        {
            // An empty or null path is ignored without a message. Any other launch failure, such
            // as a missing file, is shown as a warning with the exception text.
            if (string.IsNullOrEmpty(ProgramPath))
            {
                return;
            }

            try
            {
                System.Diagnostics.Process.Start(ProgramPath);
            }
            catch (Exception ex)
            {
                CMessageBox.Warning(this, "Programindítási hiba!", ex.Message);
            }
        }
        #endregion Context Menu

        /// <summary>
        /// Lejárt mondatidő rekordok akvírozása
        /// </summary>
        private void CheckExpiredRegistrarTask()
        {
            // In demo mode no database query runs at all, so the icon keeps its OK state.
            if (isDemo) { return; }

            if (row.IsServerNameNull() || row.IsCatalogNameNull())
            {
                return;
            }

            // Every early return leaves the icon and tooltip unchanged from their previous state.
            if (!checkTables.IsExistRegistrarTables()) { return; }

            ConnectionConfig connectionConfig = new ConnectionConfig();
            connectionConfig.ServerName = row.ServerName;
            connectionConfig.CatalogName = row.CatalogName;
            // The connection is obtained before the try block so the finally clause can close it
            // whether Open, Fill or the icon updates fail.
            SqlConnection connection = connectionConfig.GetConnectionString();

            try
            {
                connection.Open();
                registrarTaskTableAdapter.Connection = connection;
                // Filled with today's date and the configured UserId; with the default settings
                // UserId is 0. The number of returned rows is the overdue count, for example 3
                // rows gives the title with 3 in it.
                registrarTaskTableAdapter.Fill(mainFormDataSet.RegistrarTask, DateTime.Today, row.UserId);

                int numRecord = mainFormDataSet.RegistrarTask.Rows.Count;
                if (numRecord > 0)
                {
                    trayIcon.Icon = Properties.Resources.ContractTray_Expired;
                    trayIcon.BalloonTipTitle = string.Format("Iktatási adatokhoz {0} lejárt teendő határidő tartozik!", numRecord);
                    trayIcon.BalloonTipText = "Ide kattintva megtekinthető(k) a lejárt határidő(k)";
                    // The balloon is requested for 30000 ms; clicking it opens the overdue list
                    // through TrayIcon_BalloonTipClicked.
                    trayIcon.ShowBalloonTip(30000);
                    // Tooltip text of a NotifyIcon is limited to 63 characters, and a longer
                    // string throws, which the catch below reports.
                    trayIcon.Text = string.Format("Iktatási adat(ok)hoz {0} lejárt teendő határidő tartoznak!", numRecord);
                }
                else
                {
                    trayIcon.Icon = Properties.Resources.ContractTray_Ok;
                    trayIcon.Text = "Iktatási adatokhoz nincsenek lejárt teendők";
                }
            }
            catch (Exception)
            {
                // Only the tooltip reports the failure; the icon keeps whatever state the previous
                // successful check left.
                trayIcon.Text = "Lejárt teendők ellenőrzése sikertelen!";
            }
            finally
            {
                // Runs on success and failure alike; closing an already closed SqlConnection does
                // nothing.
                connection.Close();
            }
        }

        /// <summary>
        /// Program ellenörző
        /// </summary>
        private void CheckRegistrarProgramPath()
        {
            row = LoadSetting.Load(settingsDataSet);
            // Every item is disabled first and then re-enabled one by one. A path that was cleared
            // or whose file was removed therefore leaves its item disabled. For example, an empty
            // AdminProgramPath keeps the user manager item greyed out.
            trayMenu.MenuItems["startRegistrarProgramMenuItem"].Enabled = false;

            trayMenu.MenuItems["serviceProgramsMenuItem"].MenuItems["adminMenuItem"].Enabled = false;
            trayMenu.MenuItems["serviceProgramsMenuItem"].MenuItems["dbCreatorMenuItem"].Enabled = false;
            trayMenu.MenuItems["serviceProgramsMenuItem"].MenuItems["messageCenterMenuItem"].Enabled = false;

            // Both conditions must hold: a non-empty path that File.Exists confirms on disk.
            if (!string.IsNullOrEmpty(row.RegistrarProgramPath) && File.Exists(row.RegistrarProgramPath))
            {
                trayMenu.MenuItems["startRegistrarProgramMenuItem"].Enabled = true;
            }

            if (!string.IsNullOrEmpty(row.AdminProgramPath) && File.Exists(row.AdminProgramPath))
            {
                trayMenu.MenuItems["serviceProgramsMenuItem"].MenuItems["adminMenuItem"].Enabled = true;
            }

            if (!string.IsNullOrEmpty(row.DbCreatorProgramPath) && File.Exists(row.DbCreatorProgramPath))
            {
                trayMenu.MenuItems["serviceProgramsMenuItem"].MenuItems["dbCreatorMenuItem"].Enabled = true;
            }

            if (!string.IsNullOrEmpty(row.MessageCenterProgramPath) && File.Exists(row.MessageCenterProgramPath))
            {
                trayMenu.MenuItems["serviceProgramsMenuItem"].MenuItems["messageCenterMenuItem"].Enabled = true;
            }
        }

        /// <summary>
        /// Dispose() method override
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form's own disposal always runs, whether or not components was set.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // MainPanel
            // 
            MainPanel.Size = new System.Drawing.Size(247, 0);
            // 
            // MainForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(247, 55);
            MinimumSize = new System.Drawing.Size(255, 89);
            Name = "MainForm";
            Text = "Form1";
            WindowState = FormWindowState.Minimized;
            Load += new EventHandler(MainForm_Load);
            ResumeLayout(false);
        }
    }
}
