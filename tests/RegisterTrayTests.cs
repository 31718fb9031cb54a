/*
 * Tests the tray program's startup, tray menu and settings handling in a program folder provided
 * by ProgramFolderTest. LoadSetting reads and writes the settings file at SettingsPath. Settings
 * reach the program only through that file: WriteSettings edits it before a form is built, and
 * LoadSetting.Load reads it back after a dialog closes to check what was saved. Dialogs are driven
 * by UiDriver handlers, and the messages the driver collects show which error path was taken.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Cobra.Custom;
using RegisterTray;
using Xunit;

namespace Tests
{
    public class RegisterTrayTests : ProgramFolderTest
    {
        private static bool MutexMode()
        {
            // Calls Program's private static MutexMode through reflection. This fails if the
            // method is renamed, takes parameters or stops returning bool.
            return (bool)typeof(Program).GetMethod("MutexMode", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        [Fact]
        public void FirstLoadWritesDefaultsAndLaterLoadReadsStoredValues()
        {
            // No settings file exists yet, so this first load creates one holding the defaults
            // asserted below.
            SettingsDataSet.SettingsRow row = LoadSetting.Load(new SettingsDataSet());

            Assert.True(File.Exists(SettingsPath));
            Assert.Equal(".\\sqlexpress", row.ServerName);
            Assert.Equal("Clicxoft", row.CatalogName);
            Assert.True(row.IsAllUser);
            Assert.Equal(string.Empty, row.RegistrarProgramPath);
            Assert.False(MutexMode());

            WriteSettings(r => { r.ServerName = "localhost,1500"; r.IsMutexMode = true; });
            // MutexMode follows the stored flag: it reports false for the defaults and true once
            // IsMutexMode is written.
            row = LoadSetting.Load(new SettingsDataSet());

            Assert.Equal("localhost,1500", row.ServerName);
            Assert.True(MutexMode());

            // A file with no Settings row, and one that can't be read, give the defaults, kept in the data set.
            StringWriter empty = new StringWriter();
            new SettingsDataSet().WriteXml(empty, System.Data.XmlWriteMode.WriteSchema);
            foreach (string xml in new[] { empty.ToString(), "<SettingsDataSet><Settings>" })
            {
                File.WriteAllText(SettingsPath, xml);
                SettingsDataSet settingsDataSet = new SettingsDataSet();
                row = LoadSetting.Load(settingsDataSet);

                Assert.Equal(".\\sqlexpress", row.ServerName);
                // Load puts exactly one default row into the data set it is given and returns that
                // same row, not a detached one.
                Assert.Same(row, settingsDataSet.Settings.Rows.Cast<SettingsDataSet.SettingsRow>().Single());
            }
        }

        [Fact]
        public void StartHidesIntoTrayIconAndExitEndsProgram()
        {
            bool iconShown = false;
            // Application.Run blocks until the main form ends, so the checks run from a Windows
            // Forms timer on the same thread. Every 100 ms the timer waits for the form to have a
            // handle and be hidden, then records the icon state and clicks exit. If exit did not
            // end the message loop, the test would hang here.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            using (MainForm main = new MainForm())
            {
                timer.Interval = 100;
                timer.Tick += (s, e) =>
                {
                    if (main.IsHandleCreated && !main.Visible)
                    {
                        timer.Stop();
                        NotifyIcon icon = Ui.Field<NotifyIcon>(main, "trayIcon");
                        iconShown = icon.Visible && Ui.Item(icon.ContextMenu, "Megnyitás").DefaultItem;
                        Ui.Item(icon.ContextMenu, "Kilépés").PerformClick();
                    }
                };
                timer.Start();

                Application.Run(main);

                Assert.True(iconShown);
                // After exit, the form is either disposed or no longer has a window handle.
                Assert.True(main.IsDisposed || !main.IsHandleCreated);
            }

            // Starting the program leaves a settings file behind.
            Assert.True(File.Exists(SettingsPath));
        }

        [Fact]
        public void SettingsOkWritesEditedValuesAndCancelKeepsFile()
        {
            WriteSettings(r => r.ServerName = "régi");
            // Cancel must discard the edited server name, so the file is compared whole against
            // what WriteSettings wrote.
            string before = File.ReadAllText(SettingsPath);
            object shownServer = null;
            string picker = null;

            using (UiDriver driver = new UiDriver().When<Settings>(f =>
            {
                shownServer = Ui.Find<TextEdit>(f, "serverEdit").Value;
                Ui.Find<TextEdit>(f, "serverEdit").Value = "eldobott";
                Ui.Click(f, "cancelButton");
            }))
            using (Settings settings = new Settings())
            {
                Assert.Equal(DialogResult.Cancel, settings.ShowDialog());
            }

            Assert.Equal("régi", shownServer);
            Assert.Equal(before, File.ReadAllText(SettingsPath));

            using (UiDriver driver = new UiDriver().When<Settings>(f =>
            {
                Ui.Find<TextEdit>(f, "serverEdit").Value = "localhost,1500";
                Ui.Find<TextEdit>(f, "catalogEdit").Value = "Iktato";
                Ui.Find<TextEdit>(f, "RegistrarPathEdit").Value = "/opt/iktato.exe";
                Ui.Find<TextEdit>(f, "AdminPathEdit").Value = "/opt/admin.exe";
                Ui.Find<TextEdit>(f, "DbCreatorPathEdit").Value = "/opt/db.exe";
                Ui.Find<CheckBox>(f, "MutexModeCheckBox").Checked = true;
                Ui.Find<TextEdit>(f, "MessageCenterPathEdit").Value = "/opt/uzenet.exe";
                // The lookup button opens a file dialog. The handler matched by a declaring type
                // of CommonDialog records its title and closes it without choosing. The message
                // center path is then expected to be stored empty, not as the typed value.
                Ui.Click(Ui.Find<TextEdit>(f, "MessageCenterPathEdit"), "lookupButton");
            })
            .When(f => f.GetType().DeclaringType == typeof(CommonDialog), f =>
            {
                picker = f.Text;
                f.Close();
            })
            .When<Settings>(f => Ui.Click(f, "okButton")))
            using (Settings settings = new Settings())
            {
                Assert.Equal(DialogResult.OK, settings.ShowDialog());
                Assert.Empty(driver.Messages);
            }

            SettingsDataSet.SettingsRow row = LoadSetting.Load(new SettingsDataSet());
            Assert.Equal("localhost,1500", row.ServerName);
            Assert.Equal("Iktato", row.CatalogName);
            Assert.Equal("/opt/iktato.exe", row.RegistrarProgramPath);
            Assert.Equal("/opt/admin.exe", row.AdminProgramPath);
            Assert.Equal("/opt/db.exe", row.DbCreatorProgramPath);
            Assert.Equal("Open", picker);
            Assert.Equal(string.Empty, row.MessageCenterProgramPath);
            Assert.True(row.IsMutexMode);
            // The dialog never touches the user choice, so IsAllUser keeps its default of true.
            Assert.True(row.IsAllUser);
        }

        [Fact]
        public void SettingsSaveErrorIsShownAndDialogStaysOpen()
        {
            // A folder in the place of Settings.xml makes the save fail.
            Directory.CreateDirectory(SettingsPath);
            try
            {
                using (UiDriver driver = new UiDriver()
                    .When<Settings>(f => Ui.Click(f, "okButton"))
                    .When<Settings>(f => Ui.Click(f, "cancelButton")))
                using (Settings settings = new Settings())
                {
                    // The first handler's OK meets the save error. The message appears and the
                    // dialog stays open, so the second handler can cancel it, which gives the
                    // Cancel result.
                    Assert.Equal(DialogResult.Cancel, settings.ShowDialog());
                    Assert.Equal(new[] { "Adatmentési hiba!" }, driver.Messages);
                }
            }
            finally
            {
                Directory.Delete(SettingsPath);
            }
        }

        [Fact]
        public void ProgramItemsFollowTheirFilesAndStartTheProgram()
        {
            // The paths cover an existing executable script, a missing file and an existing file
            // that is not executable.
            string folder = Path.Combine(Path.GetTempPath(), "programs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string registrar = Path.Combine(folder, "iktato.sh");
            // When run, the script creates a marker file next to itself, so the test can see that
            // it was started.
            File.WriteAllText(registrar, "#!/bin/sh\ntouch \"$0.started\"\n");
            // chmod is a Unix command. It makes the script executable; without it, starting the
            // script would fail.
            Process.Start("chmod", "+x " + registrar).WaitForExit();
            string notExecutable = Path.Combine(folder, "adatbazis.txt");
            File.WriteAllText(notExecutable, string.Empty);
            WriteSettings(r =>
            {
                r.RegistrarProgramPath = registrar;
                r.AdminProgramPath = Path.Combine(folder, "nincs.sh");
                r.DbCreatorProgramPath = notExecutable;
            });

            using (UiDriver driver = new UiDriver())
            using (MainForm main = new MainForm())
            {
                ContextMenu menu = Ui.LoadTray(main);

                // The enabled state follows whether the file exists. The admin item, pointing at a
                // missing file, is disabled, while the non-executable file still enables its item.
                Assert.True(Ui.Item(menu, "Iktatás kezelő program indítása").Enabled);
                Assert.False(Ui.Item(menu, "Felhasználó kezelő").Enabled);
                Assert.True(Ui.Item(menu, "Adatbázis kezelő").Enabled);
                Assert.False(Ui.Item(menu, "Üzenetközpont").Enabled);

                Ui.Item(menu, "Iktatás kezelő program indítása").PerformClick();
                // The process starts asynchronously, so the marker is polled for at most 100 × 100
                // ms, which is 10 s.
                for (int i = 0; i < 100 && !File.Exists(registrar + ".started"); i++)
                {
                    Thread.Sleep(100);
                }

                Assert.True(File.Exists(registrar + ".started"));
                Assert.Empty(driver.Messages);

                Ui.Item(menu, "Adatbázis kezelő").PerformClick();
                // Starting a file that is not executable fails and shows exactly one message
                // instead of throwing.
                Assert.Single(driver.Messages);
            }

            // The recursive delete also removes the marker file.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AboutAndLicenceItemsOpenTheirWindows()
        {
            // The driver closes the About box as soon as it appears. Done shows that its only
            // handler ran.
            using (UiDriver driver = new UiDriver().When<About>(f => f.Close()))
            using (MainForm main = new MainForm())
            {
                ContextMenu menu = Ui.LoadTray(main);

                Ui.Item(menu, "Névjegy").PerformClick();
                Assert.True(driver.Done);

                Ui.Item(menu, "Licence ellenőrzés").PerformClick();
                // The licence view stays open after the click, so the test finds it among the open
                // forms and closes it by hand. Its single message names the missing licence file.
                MiraRix.Licence.LicenceViewForm licenceView = Application.OpenForms.OfType<MiraRix.Licence.LicenceViewForm>().Single();
                licenceView.Close();
                Assert.Contains("Licence.lic", driver.Messages.Single());
            }
        }
    }
}
