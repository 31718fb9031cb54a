using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

namespace RegisterTray
{
    /// <summary>
    /// Az iktatási teendők és a felhasználók típusos adathalmaza.
    /// </summary>
    public class MainFormDataSet : DataSet
    {
        private RegistrarTaskDataTable tableRegistrarTask;
        private ContoUserDataTable tableContoUser;

        public MainFormDataSet()
        {
            DataSetName = "MainFormDataSet";
            tableRegistrarTask = new RegistrarTaskDataTable();
            tableContoUser = new ContoUserDataTable();
            Tables.Add(tableRegistrarTask);
            Tables.Add(tableContoUser);
        }

        public RegistrarTaskDataTable RegistrarTask
        {
            get { return tableRegistrarTask; }
        }

        public ContoUserDataTable ContoUser
        {
            get { return tableContoUser; }
        }

        /// <summary>
        /// Lejárt teendők az iktatott irat számával és tárgyával.
        /// </summary>
        public class RegistrarTaskDataTable : DataTable
        {
            public RegistrarTaskDataTable() : base("RegistrarTask")
            {
                Columns.Add("Id", typeof(int));
                Columns.Add("RegistrarFileId", typeof(int));
                Columns.Add("FileNumber", typeof(string));
                Columns.Add("Subject", typeof(string));
                Columns.Add("Description", typeof(string));
                Columns.Add("Deadline", typeof(DateTime));
                Columns.Add("UserId", typeof(int));
            }
        }

        public class ContoUserDataTable : DataTable
        {
            public ContoUserDataTable() : base("ContoUser")
            {
                Columns.Add("Id", typeof(int));
                FullNameColumn = Columns.Add("FullName", typeof(string));
            }

            public DataColumn FullNameColumn { get; private set; }
        }
    }
}

namespace RegisterTray.MainFormDataSetTableAdapters
{
    /// <summary>
    /// A táblaillesztők közös része: kapcsolat és feltöltés.
    /// </summary>
    public abstract class TableAdapterBase : Component
    {
        private SqlConnection connection;

        protected TableAdapterBase()
        {
            ClearBeforeFill = true;
        }

        /// <summary>
        /// Beállítás nélkül a program alapértelmezett kapcsolati karakterláncát használja.
        /// </summary>
        public SqlConnection Connection
        {
            get
            {
                if (connection == null)
                {
                    connection = new SqlConnection(Properties.Settings.Default.CobraContoConnectionString);
                }

                return connection;
            }
            set { connection = value; }
        }

        public bool ClearBeforeFill { get; set; }

        protected int Fill(DataTable dataTable, SqlCommand command)
        {
            if (ClearBeforeFill)
            {
                dataTable.Clear();
            }

            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                return adapter.Fill(dataTable);
            }
        }
    }

    public class RegistrarTaskTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// A day előtti határidejű, le nem zárt teendők; userId 0 vagy kisebb esetén minden
        /// felhasználóé.
        /// </summary>
        public int Fill(MainFormDataSet.RegistrarTaskDataTable dataTable, DateTime day, int userId)
        {
            SqlCommand command = new SqlCommand(
                "SELECT t.Id, t.RegistrarFileId, f.FileNumber, f.Subject, t.Description, t.Deadline, t.UserId " +
                "FROM RegistrarTask t INNER JOIN RegistrarFile f ON f.Id = t.RegistrarFileId " +
                "WHERE t.IsDone = 0 AND t.Deadline < @Day AND (@UserId <= 0 OR t.UserId = @UserId) " +
                "ORDER BY t.Deadline", Connection);
            command.Parameters.Add("@Day", SqlDbType.DateTime).Value = day;
            command.Parameters.Add("@UserId", SqlDbType.Int).Value = userId;

            return Fill(dataTable, command);
        }
    }

    public class ContoUserTableAdapter : TableAdapterBase
    {
        public int Fill(MainFormDataSet.ContoUserDataTable dataTable, int id)
        {
            SqlCommand command = new SqlCommand("SELECT Id, FullName FROM ContoUser WHERE Id = @Id", Connection);
            command.Parameters.Add("@Id", SqlDbType.Int).Value = id;

            return Fill(dataTable, command);
        }
    }

    /// <summary>
    /// Az iktatott iratok illesztője; a program csak létrehozza.
    /// </summary>
    public class RegistrarFileTableAdapter : Component
    {
    }
}
