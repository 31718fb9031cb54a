/*
 * Drives the settings dialog, sign-in form, main form and overdue task window against a test
 * database that the constructor seeds. Assertions cover the messages shown, the tray icon and the
 * stored settings. Each test first stores settings through UseSettings with a catalog and a
 * configured user id. It then either opens a form itself or triggers one from a tray menu item,
 * while the handlers given to a UiDriver act on the forms as they open, in the listed order.
 * driver.Messages is compared as a whole array, so both the texts and their order matter.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cobra.Custom;
using Lorlalia.Login;
using RegisterTray;
using Xunit;

namespace Tests
{
    public class DatabaseTests : DatabaseTest
    {
        /// <summary>
        /// Two users; tasks overdue for each, and tasks done, due today or due later, which are
        /// not overdue.
        /// </summary>
        public DatabaseTests()
        {
            const string user = "INSERT INTO ContoUser (Id, UserName, Password, FullName) VALUES (@p0, @p1, @p2, @p3)";
            Execute(user, 1, "kata", "titok", "Kiss Katalin");
            Execute(user, 2, "bela", "jelszo", "Nagy Béla");
            Execute("INSERT INTO RegistrarFile (Id, FileNumber, Subject) VALUES (@p0, @p1, @p2)", 1, "IK-1/2026", "Bérleti szerződés");

            const string task = "INSERT INTO RegistrarTask (Id, RegistrarFileId, UserId, Description, Deadline, IsDone) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)";
            // From these rows, user 1 has exactly one overdue task (task 1) and user 2 has exactly
            // one (task 2), so both users together have 2. Task 1 is due at ten on the morning
            // three days back, so it counts whatever time the test runs.
            Execute(task, 1, 1, 1, "Válasz a bérlőnek", DateTime.Today.AddDays(-3).AddHours(10), false);
            Execute(task, 2, 1, 2, "Iratok bekérése", DateTime.Today.AddDays(-1), false);
            Execute(task, 3, 1, 1, "Lezárt teendő", DateTime.Today.AddDays(-5), true);
            // A deadline at the very start of today is expected not to count as overdue. A done
            // task also never counts, however old it is.
            Execute(task, 4, 1, 1, "Mai teendő", DateTime.Today, false);
            Execute(task, 5, 1, 2, "Későbbi teendő", DateTime.Today.AddDays(2), false);
        }

        /// <summary>
        /// Builds a handler for the LoginForm that fills both fields and presses OK. The same
        /// helper serves the right and the wrong password. Whether the sign-in worked shows only in
        /// what the Settings form does next.
        /// </summary>
        private static Action<LoginForm> SignIn(string userName, string password)
        {
            return f =>
            {
                Ui.Find<TextBox>(f, "userNameTextBox").Text = userName;
                Ui.Find<TextBox>(f, "passwordTextBox").Text = password;
                Ui.Click(f, "okButton");
            };
        }

        [Fact]
        public void ConnectionTestReportsSuccessAndFailure()
        {
            // The first test press runs against the seeded catalog and must succeed. After
            // catalogEdit is set to a catalog that does not exist, the second press must fail.
            // Cancel then closes the dialog.
            UseSettings(Catalog, 0);
            using (UiDriver driver = new UiDriver()
                .When<Settings>(f => Ui.Click(f, "ConnectionTestBtn"))
                .When<Settings>(f =>
                {
                    Ui.Find<TextEdit>(f, "catalogEdit").Value = "Nincs";
                    Ui.Click(f, "ConnectionTestBtn");
                })
                .When<Settings>(f => Ui.Click(f, "cancelButton")))
            using (Settings settings = new Settings())
            {
                settings.ShowDialog();
                Assert.Equal(new[] { "Adatbázis azonosítás sikeres!", "Hibás adatbázis azonosítás!" }, driver.Messages);
            }
        }

        [Fact]
        public void SelectedUserSignsInAndShowsFullNameOrFallsBackToAllUsers()
        {
            UseSettings(Catalog, 0);
            string shownName = null;
            // Checking the selected-user radio button opens the sign-in form. After a correct
            // sign-in, the button text is expected to show the full name stored for user 1, and OK
            // saves UserId 1 with IsAllUser false.
            using (UiDriver driver = new UiDriver()
                .When<Settings>(f => Ui.Find<RadioButton>(f, "SelectedUserRadioBtn").Checked = true)
                .When(SignIn("kata", "titok"))
                .When<Settings>(f =>
                {
                    shownName = Ui.Find<RadioButton>(f, "SelectedUserRadioBtn").Text;
                    Ui.Click(f, "okButton");
                }))
            using (Settings settings = new Settings())
            {
                Assert.Equal(DialogResult.OK, settings.ShowDialog());
            }

            Assert.Equal("Kiss Katalin", shownName);
            SettingsDataSet.SettingsRow row = LoadSetting.Load(new SettingsDataSet());
            Assert.Equal(1, row.UserId);
            Assert.False(row.IsAllUser);

            bool allUsers = false;
            // The second run opens with user 1 already stored, so the radio text shows the full
            // name before anything is touched. Switching to all users and back forces a new
            // sign-in, this time with a wrong password.
            using (UiDriver driver = new UiDriver()
                .When<Settings>(f =>
                {
                    shownName = Ui.Find<RadioButton>(f, "SelectedUserRadioBtn").Text;
                    Ui.Find<RadioButton>(f, "AllUserRadioBtn").Checked = true;
                    Ui.Find<RadioButton>(f, "SelectedUserRadioBtn").Checked = true;
                })
                .When(SignIn("kata", "rossz"))
                .When<Settings>(f =>
                {
                    // After the failed sign-in the dialog has fallen back to all users, and OK
                    // then stores user id 0.
                    allUsers = Ui.Find<RadioButton>(f, "AllUserRadioBtn").Checked;
                    Ui.Click(f, "okButton");
                }))
            using (Settings settings = new Settings())
            {
                settings.ShowDialog();
                Assert.Equal(new[] { "Hibás név vagy jelszó." }, driver.Messages);
            }

            Assert.Equal("Kiss Katalin", shownName);
            Assert.True(allUsers);
            Assert.Equal(0, LoadSetting.Load(new SettingsDataSet()).UserId);
        }

        [Fact]
        public void SettingsOpenWithWrongCatalogAndFailedSignInGoesBackToAllUsers()
        {
            // The catalog does not exist, so the stored user 1 cannot be looked up. The radio
            // keeps the label asserted at the end, and even correct credentials get the same
            // failure message as a wrong password.
            UseSettings("Nincs", 1);
            string shownName = null;
            bool allUsers = false;

            using (UiDriver driver = new UiDriver()
                .When<Settings>(f =>
                {
                    shownName = Ui.Find<RadioButton>(f, "SelectedUserRadioBtn").Text;
                    Ui.Find<RadioButton>(f, "AllUserRadioBtn").Checked = true;
                    Ui.Find<RadioButton>(f, "SelectedUserRadioBtn").Checked = true;
                })
                .When(SignIn("kata", "titok"))
                .When<Settings>(f =>
                {
                    allUsers = Ui.Find<RadioButton>(f, "AllUserRadioBtn").Checked;
                    Ui.Click(f, "cancelButton");
                }))
            using (Settings settings = new Settings())
            {
                Assert.Equal(DialogResult.Cancel, settings.ShowDialog());
                Assert.Equal(new[] { "Hibás név vagy jelszó." }, driver.Messages);
            }

            Assert.Equal("Választott felhasználó", shownName);
            Assert.True(allUsers);
        }

        /// <summary>
        /// Worked from the seeded rows: user 1 gives task 1 only, so 1. User id 0 counts tasks of
        /// both users, tasks 1 and 2, so 2. User 3 has no tasks, so 0.
        /// </summary>
        [Theory]
        [InlineData(1, 1)]
        [InlineData(0, 2)]
        [InlineData(3, 0)]
        public void OverdueCheckCountsTasksOfConfiguredUser(int userId, int expected)
        {
            UseSettings(Catalog, userId);

            using (MainForm main = new MainForm())
            {
                // The form is never shown here, so OnLoad is invoked directly before the tray icon
                // field is read.
                Ui.Call(main, "OnLoad", EventArgs.Empty);
                NotifyIcon icon = Ui.Field<NotifyIcon>(main, "trayIcon");

                // Without a licence the check does not run.
                Ui.Call(main, "CheckExpiredRegistrarTask");
                Assert.Equal("Nincs lejárt iktatási teendő határidő", icon.Text);

                Ui.LeaveDemo(main);
                // Once out of demo mode, the same call sets the icon, tooltip text and balloon
                // title from the count. For user 0, for example, both texts are built with 2.
                Ui.Call(main, "CheckExpiredRegistrarTask");

                if (expected > 0)
                {
                    Assert.Same(RegisterTray.Properties.Resources.ContractTray_Expired, icon.Icon);
                    Assert.Equal(string.Format("Iktatási adat(ok)hoz {0} lejárt teendő határidő tartoznak!", expected), icon.Text);
                    Assert.Equal(string.Format("Iktatási adatokhoz {0} lejárt teendő határidő tartozik!", expected), icon.BalloonTipTitle);
                }
                else
                {
                    Assert.Same(RegisterTray.Properties.Resources.ContractTray_Ok, icon.Icon);
                    Assert.Equal("Iktatási adatokhoz nincsenek lejárt teendők", icon.Text);
                }
            }
        }

        [Fact]
        public void SettingsOkFromTrayChecksTablesThenOverdueTasksAndFollowsPaths()
        {
            // Two Settings handlers answer the two menu clicks in turn. The first saves a
            // registrar path while the catalog still has none of the registrar tables. The second
            // switches to the seeded catalog.
            UseSettings("Empty", 0);
            // This points at an existing file in the test's base folder, so the launch item can
            // become enabled once the path is saved.
            string program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RegisterTray.exe");
            using (UiDriver driver = new UiDriver()
                .When<Settings>(f =>
                {
                    Ui.Find<TextEdit>(f, "RegistrarPathEdit").Value = program;
                    Ui.Click(f, "okButton");
                })
                .When<Settings>(f =>
                {
                    Ui.Find<TextEdit>(f, "catalogEdit").Value = Catalog;
                    Ui.Click(f, "okButton");
                }))
            using (MainForm main = new MainForm())
            {
                ContextMenu menu = Ui.LoadTray(main);
                Ui.LeaveDemo(main);
                NotifyIcon icon = Ui.Field<NotifyIcon>(main, "trayIcon");
                Assert.False(Ui.Item(menu, "Iktatás kezelő program indítása").Enabled);

                Ui.Item(menu, "Beállítások").PerformClick();
                // Saving goes ahead despite the table warning. The icon stays at Ok, and the
                // launch item now follows the saved path.
                Assert.Equal(new[] { "Az adatbázisban nincsenek iktatási adatokhoz tartozó táblák!" }, driver.Messages);
                Assert.Same(RegisterTray.Properties.Resources.ContractTray_Ok, icon.Icon);
                Assert.True(Ui.Item(menu, "Iktatás kezelő program indítása").Enabled);

                // With the seeded catalog and user 0, two tasks are overdue, so the icon turns to
                // expired.
                Ui.Item(menu, "Beállítások").PerformClick();
                Assert.Same(RegisterTray.Properties.Resources.ContractTray_Expired, icon.Icon);
            }
        }

        [Fact]
        public void OpenChecksTablesAndListsOverdueTasksOutsideDemo()
        {
            UseSettings("Empty", 1);
            using (UiDriver driver = new UiDriver())
            using (MainForm main = new MainForm())
            {
                ContextMenu menu = Ui.LoadTray(main);
                // Against a catalog without tables, the click shows the warning and leaves no task
                // window open; the Single() call below requires exactly one such window.
                Ui.Item(menu, "Megnyitás").PerformClick();
                Assert.Equal(new[] { "Az adatbázisban nincsenek kintlévőségi adatokhoz tartozó táblák!" }, driver.Messages);

                // The stored settings change while the main form stays loaded, and the next click
                // picks up the new values.
                UseSettings(Catalog, 1);
                Ui.Item(menu, "Megnyitás").PerformClick();
                // The main form is still in demo mode, so the window lists no rows and shows the
                // demo label.
                using (ExpiredRegistrarTaskForm demo = Application.OpenForms.OfType<ExpiredRegistrarTaskForm>().Single())
                {
                    Assert.Equal(0, Ui.Find<DataGridView>(demo, "taskDataGridView").Rows.Count);
                    Assert.True(Ui.Find<Label>(demo, "demoLabel").Visible);
                }
            }

            // Built with false, the window lists the overdue tasks of the still-stored user 1.
            // That is only task 1, whose first three cells are the file number, the subject and
            // the description.
            using (ExpiredRegistrarTaskForm form = new ExpiredRegistrarTaskForm(false))
            {
                form.Show();
                DataGridView grid = Ui.Find<DataGridView>(form, "taskDataGridView");
                Assert.Equal(new object[] { "IK-1/2026", "Bérleti szerződés", "Válasz a bérlőnek" }, grid.Rows.Cast<DataGridViewRow>().Single().Cells.Cast<DataGridViewCell>().Take(3).Select(c => c.Value));
                Assert.False(Ui.Find<Label>(form, "demoLabel").Visible);
            }
        }
    }
}
