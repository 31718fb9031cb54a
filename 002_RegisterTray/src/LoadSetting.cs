using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using Cobra.Util;

namespace RegisterTray
{
    /// <summary>
    /// Reads the tray settings from Settings.xml next to the executable, or falls back to built-in
    /// defaults.
    /// </summary>
    public static class LoadSetting
    {
        /// <summary>
        /// Beállítások betöltése Settings.xml xml fájllal.
        /// </summary>
        /// <remarks>Ha a Xml fájl nem létezik vagy nem olvasható ki, akkor visszatérek egy alapbeállítással beállított adatsorral</remarks>
        public static SettingsDataSet.SettingsRow Load(SettingsDataSet settingsDataSet)
        {
            // Alapbeállítások
            SettingsDataSet.SettingsRow settingsRow = settingsDataSet.Settings.NewSettingsRow();
            // Defaults used when the file is missing, cannot be read, or contains no Settings
            // rows.
            settingsRow.IsAllUser = true;
            settingsRow.UserId = 0;
            settingsRow.ServerName = ".\\sqlexpress";
            settingsRow.CatalogName = "Clicxoft";
            settingsRow.IsMutexMode = false;

            settingsRow.RegistrarProgramPath = string.Empty;
            settingsRow.AdminProgramPath = string.Empty;
            settingsRow.DbCreatorProgramPath = string.Empty;
            settingsRow.MessageCenterProgramPath = string.Empty;

            // The defaults row is added to the table so that the WriteXml below writes it out.
            settingsDataSet.Settings.AddSettingsRow(settingsRow);
            object[] defaults = settingsRow.ItemArray;

            /// Alapbeállítások elérési útja
            string filePath = Path.GetDirectoryName(Application.ExecutablePath) + "\\Settings.xml";
            try
            {
                if (File.Exists(filePath))
                {
                    /// Beállítások kiolvasása xml-ből
                    StreamReader sr = new StreamReader(filePath);
                    string xml = sr.ReadToEnd();
                    sr.Close();

                    // The defaults row is removed before reading, so the first row from the file
                    // becomes the result.
                    settingsDataSet.Settings.Clear();
                    PluginParam.ReadXml(settingsDataSet, xml);

                    /// Beállítások
                    if (settingsDataSet.Settings.Rows.Count > 0)
                    {
                        // Only the first row is used; any further rows are ignored.
                        settingsRow = (SettingsDataSet.SettingsRow)settingsDataSet.Settings.Rows[0];
                    }
                }
                else
                {
                    // Ezt ne hanyagoljuk el, x86-os gépeken nagyon furcsán viselkedhet
                    StringWriter stringWriter = new StringWriter();
                    // The schema is written too, so a later read keeps the column types of the
                    // file created here.
                    settingsDataSet.WriteXml(stringWriter, XmlWriteMode.WriteSchema);
                    File.WriteAllText(filePath, stringWriter.ToString());
                }
            }
            catch
            {
            }

            // Ha a fájl nem adott sort, vagy olvasás közben hiba történt, az alapbeállítások kerülnek vissza a táblába
            if (settingsRow.RowState == DataRowState.Detached)
            {
                settingsDataSet.Settings.Clear();
                settingsRow = (SettingsDataSet.SettingsRow)settingsDataSet.Settings.Rows.Add(defaults);
            }

            return settingsRow;
        }
    }
}
