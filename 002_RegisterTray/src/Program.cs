using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;

using Cobra.Util;

namespace RegisterTray
{
    /// <summary>
    /// Entry point. Reads Settings.xml before any form exists, to decide whether more than one copy
    /// may run.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Kept in a static field so the named mutex stays owned for the whole process lifetime.
        /// </summary>
        static Mutex mx;

        [STAThread]
        static void Main()
        {
            // When multiple copies are allowed, the single-instance check is skipped entirely.
            if (MutexMode())
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
            }
            else
            {
                // Azonos verzió cross-thread ellenőrzése.
                // Több verzió indítása esetén nem szükséges.
                if (!IsSingleInstance())
                    return;

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
            }
        }

        /// <summary>
        /// Returns false when another process already holds the named mutex. Of two copies starting
        /// at the same moment, only the one that actually creates the mutex passes.
        /// </summary>
        private static bool IsSingleInstance()
        {
            try
            {
                // Try to open existing mutex.
                Mutex.OpenExisting("DebitTray");
            }
            catch
            {
                // If exception occurred, there is no such mutex.
                bool createdNew;
                mx = new Mutex(true, "DebitTray", out createdNew);

                // Only one instance, unless another copy created it in the meantime.
                return createdNew;
            }

            // More than one instance.
            return false;
        }

        /// <summary>
        /// Több példányban való indítás engedélyezése
        /// Settings.Mutex bool: true: Több példány indítása engedélyezett
        /// </summary>
        private static bool MutexMode()
        {
            // Any missing file, empty table or read error falls back to false, which means
            // single-instance mode.
            SettingsDataSet settingsData = new SettingsDataSet();

            // Szerver, Adatbázis és bejelentkezés beolvasása fájlba Settings.xml-ből
            String path = Path.GetDirectoryName(Application.ExecutablePath) + "\\Settings.xml";

            if (File.Exists(path))
            {
                StreamReader sr = new StreamReader(path);
                String tableXml = sr.ReadToEnd();
                sr.Close();

                try
                {
                    PluginParam.ReadXml(settingsData, tableXml);

                    if (settingsData.Settings.Rows.Count > 0)
                        return (bool)settingsData.Settings.Rows[0][settingsData.Settings.IsMutexModeColumn];
                    else
                        return false;
                }
                catch
                {
                    // hiba, visszaadjuk, hogy false
                }
            }

            return false;
        }
    }
}
