using System;
using System.Data;
using System.Data.SqlClient;
using Cobra.Base;

namespace RegisterTray
{
    /// <summary>
    /// Iktatási táblák meglétének ellenőrzése a Settings.xml-ben megadott adatbázisban.
    /// </summary>
    public class CheckRegisterBookTables
    {
        /// <summary>
        /// Igaz, ha a RegistrarFile és a RegistrarTask tábla is létezik; bármilyen hiba esetén hamis.
        /// </summary>
        public bool IsExistRegistrarTables()
        {
            try
            {
                SettingsDataSet.SettingsRow row = LoadSetting.Load(new SettingsDataSet());

                ConnectionConfig connectionConfig = new ConnectionConfig();
                connectionConfig.ServerName = row.ServerName;
                connectionConfig.CatalogName = row.CatalogName;

                using (SqlConnection connection = connectionConfig.GetConnectionString())
                {
                    connection.Open();

                    SqlCommand command = new SqlCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME IN (@RegistrarFile, @RegistrarTask)", connection);
                    command.Parameters.Add("@RegistrarFile", SqlDbType.NVarChar, 128).Value = "RegistrarFile";
                    command.Parameters.Add("@RegistrarTask", SqlDbType.NVarChar, 128).Value = "RegistrarTask";

                    return Convert.ToInt32(command.ExecuteScalar()) == 2;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
