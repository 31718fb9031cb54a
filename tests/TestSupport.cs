using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RegisterTray;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives open forms from a timer: closes message boxes (keeping their texts) and runs each
    /// step once a form of its type is the topmost open form. Past a minute it closes every form,
    /// so a test fails instead of hanging.
    /// </summary>
    internal sealed class UiDriver : IDisposable
    {
        private static readonly FieldInfo MessageText = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic).GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
        private readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> steps = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly DateTime deadline = DateTime.Now.AddMinutes(1);
        private bool pending;

        public readonly List<string> Messages = new List<string>();

        public UiDriver()
        {
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
        }

        public UiDriver When<T>(Action<T> act) where T : Form
        {
            return When(f => f is T, f => act((T)f));
        }

        public UiDriver When(Func<Form, bool> isTop, Action<Form> act)
        {
            steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(isTop, act));
            return this;
        }

        public bool Done
        {
            get { return steps.Count == 0 && !pending; }
        }

        private void Tick(object sender, EventArgs e)
        {
            Form[] forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !f.IsDisposed).ToArray();
            if (DateTime.Now > deadline)
            {
                Array.ForEach(forms, f => f.Close());
                return;
            }

            Form top = forms.LastOrDefault();
            if (top != null && top.GetType() == MessageText.DeclaringType)
            {
                Messages.Add((string)MessageText.GetValue(top));
                top.Close();
            }
            else if (top != null && !pending && steps.Count > 0 && steps.Peek().Key(top))
            {
                // Posted, so that a step that opens a modal window does not hold up this timer;
                // a form closed in the meantime leaves the step for a later tick.
                pending = true;
                SynchronizationContext.Current.Post(state =>
                {
                    pending = false;
                    if (!top.IsDisposed && top.Visible)
                    {
                        steps.Dequeue().Value(top);
                    }
                }, null);
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    internal static class Ui
    {
        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// The menu item with that text, looked up in submenus too.
        /// </summary>
        public static MenuItem Item(Menu menu, string text)
        {
            return menu.MenuItems.Cast<MenuItem>().Select(m => m.Text == text ? m : Item(m, text)).FirstOrDefault(m => m != null);
        }

        /// <summary>
        /// Runs MainForm's load, as showing it would, and returns its tray menu.
        /// </summary>
        public static ContextMenu LoadTray(MainForm main)
        {
            Call(main, "OnLoad", EventArgs.Empty);
            return Field<ContextMenu>(main, "trayMenu");
        }

        /// <summary>
        /// The licence gate passed by the test's own call: MainForm leaves demo mode.
        /// </summary>
        public static void LeaveDemo(MainForm main)
        {
            typeof(MainForm).GetField("isDemo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, false);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }
    }

    /// <summary>
    /// Files beside the executable (Settings.xml, Licence.lic), removed before and after each test.
    /// </summary>
    public abstract class ProgramFolderTest : IDisposable
    {
        protected static readonly string ExeFolder = Path.GetDirectoryName(Application.ExecutablePath);
        protected static readonly string SettingsPath = Path.Combine(ExeFolder, "Settings.xml");
        protected static readonly string LicencePath = Path.Combine(ExeFolder, "Licence.lic");

        protected ProgramFolderTest()
        {
            RemoveFiles();
        }

        /// <summary>
        /// Settings.xml with the defaults that LoadSetting gives, changed by edit.
        /// </summary>
        protected static void WriteSettings(Action<SettingsDataSet.SettingsRow> edit)
        {
            SettingsDataSet settingsDataSet = new SettingsDataSet();
            edit(LoadSetting.Load(settingsDataSet));
            settingsDataSet.WriteXml(SettingsPath, System.Data.XmlWriteMode.WriteSchema);
        }

        private static void RemoveFiles()
        {
            File.Delete(SettingsPath);
            File.Delete(LicencePath);
        }

        public virtual void Dispose()
        {
            RemoveFiles();
        }
    }

    /// <summary>
    /// The SQL Server stand-in on a free port, with a catalogue made from the program's schema
    /// script and a missing catalogue beside it.
    /// </summary>
    public abstract class DatabaseTest : ProgramFolderTest
    {
        protected const string Catalog = "Registry";
        protected readonly string ServerName;
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "registry-" + Guid.NewGuid().ToString("N"));
        private readonly SqlServer.TdsServer server;

        protected DatabaseTest()
        {
            Directory.CreateDirectory(dataFolder);
            File.WriteAllBytes(Path.Combine(dataFolder, Catalog + ".db"), new byte[0]);
            File.WriteAllBytes(Path.Combine(dataFolder, "Empty.db"), new byte[0]);
            server = new SqlServer.TdsServer(dataFolder, 0);
            server.Start();
            ServerName = "localhost," + server.Port;
            Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RegisterBook.sql")));
        }

        protected void Execute(string sql, params object[] values)
        {
            using (SqlConnection connection = new Cobra.Base.ConnectionConfig() { ServerName = ServerName, CatalogName = Catalog }.GetConnectionString())
            {
                connection.Open();
                SqlCommand command = new SqlCommand(sql, connection);
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }

                command.ExecuteNonQuery();
            }
        }

        protected void UseSettings(string catalog, int userId)
        {
            WriteSettings(row =>
            {
                row.ServerName = ServerName;
                row.CatalogName = catalog;
                row.UserId = userId;
                row.IsAllUser = userId <= 0;
            });
        }

        public override void Dispose()
        {
            server.Stop();
            SqlConnection.ClearAllPools();
            Directory.Delete(dataFolder, true);
            base.Dispose();
        }
    }
}
