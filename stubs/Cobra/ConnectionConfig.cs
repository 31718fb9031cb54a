// Stand-in for the maker's framework (Cobra.Base.ConnectionConfig): builds the SQL Server
// connection from a server and a catalogue name. It signs in without Integrated Security,
// which mono's SqlClient cannot do.
using System.Data.SqlClient;

namespace Cobra.Base
{
    public class ConnectionConfig
    {
        public string ServerName { get; set; }

        public string CatalogName { get; set; }

        /// <summary>
        /// Kapcsolat a beállított szerverhez és adatbázishoz (még nincs megnyitva).
        /// </summary>
        public SqlConnection GetConnectionString()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = ServerName;
            builder.InitialCatalog = CatalogName;
            return new SqlConnection(builder.ConnectionString);
        }
    }
}
