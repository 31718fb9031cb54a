using System;
using System.Data;

namespace RegisterTray
{
    /// <summary>
    /// A tálca program beállításai (Settings.xml) típusos adathalmazként.
    /// </summary>
    public class SettingsDataSet : DataSet
    {
        private SettingsDataTable tableSettings;

        public SettingsDataSet()
        {
            DataSetName = "SettingsDataSet";
            tableSettings = new SettingsDataTable();
            Tables.Add(tableSettings);
        }

        public SettingsDataTable Settings
        {
            get { return tableSettings; }
        }

        public class SettingsDataTable : DataTable
        {
            public SettingsDataTable() : base("Settings")
            {
                ServerNameColumn = Columns.Add("ServerName", typeof(string));
                CatalogNameColumn = Columns.Add("CatalogName", typeof(string));
                IsAllUserColumn = Columns.Add("IsAllUser", typeof(bool));
                UserIdColumn = Columns.Add("UserId", typeof(int));
                IsMutexModeColumn = Columns.Add("IsMutexMode", typeof(bool));
                RegistrarProgramPathColumn = Columns.Add("RegistrarProgramPath", typeof(string));
                AdminProgramPathColumn = Columns.Add("AdminProgramPath", typeof(string));
                DbCreatorProgramPathColumn = Columns.Add("DbCreatorProgramPath", typeof(string));
                MessageCenterProgramPathColumn = Columns.Add("MessageCenterProgramPath", typeof(string));
            }

            public DataColumn ServerNameColumn { get; private set; }
            public DataColumn CatalogNameColumn { get; private set; }
            public DataColumn IsAllUserColumn { get; private set; }
            public DataColumn UserIdColumn { get; private set; }
            public DataColumn IsMutexModeColumn { get; private set; }
            public DataColumn RegistrarProgramPathColumn { get; private set; }
            public DataColumn AdminProgramPathColumn { get; private set; }
            public DataColumn DbCreatorProgramPathColumn { get; private set; }
            public DataColumn MessageCenterProgramPathColumn { get; private set; }

            public SettingsRow NewSettingsRow()
            {
                return (SettingsRow)NewRow();
            }

            public void AddSettingsRow(SettingsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(SettingsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SettingsRow(builder);
            }
        }

        public class SettingsRow : DataRow
        {
            private SettingsDataTable table;

            internal SettingsRow(DataRowBuilder builder) : base(builder)
            {
                table = (SettingsDataTable)Table;
            }

            public string ServerName
            {
                get { return (string)this[table.ServerNameColumn]; }
                set { this[table.ServerNameColumn] = value; }
            }

            public string CatalogName
            {
                get { return (string)this[table.CatalogNameColumn]; }
                set { this[table.CatalogNameColumn] = value; }
            }

            public bool IsAllUser
            {
                get { return (bool)this[table.IsAllUserColumn]; }
                set { this[table.IsAllUserColumn] = value; }
            }

            public int UserId
            {
                get { return (int)this[table.UserIdColumn]; }
                set { this[table.UserIdColumn] = value; }
            }

            public bool IsMutexMode
            {
                get { return (bool)this[table.IsMutexModeColumn]; }
                set { this[table.IsMutexModeColumn] = value; }
            }

            public string RegistrarProgramPath
            {
                get { return (string)this[table.RegistrarProgramPathColumn]; }
                set { this[table.RegistrarProgramPathColumn] = value; }
            }

            public string AdminProgramPath
            {
                get { return (string)this[table.AdminProgramPathColumn]; }
                set { this[table.AdminProgramPathColumn] = value; }
            }

            public string DbCreatorProgramPath
            {
                get { return (string)this[table.DbCreatorProgramPathColumn]; }
                set { this[table.DbCreatorProgramPathColumn] = value; }
            }

            public string MessageCenterProgramPath
            {
                get { return (string)this[table.MessageCenterProgramPathColumn]; }
                set { this[table.MessageCenterProgramPathColumn] = value; }
            }

            public bool IsServerNameNull()
            {
                return IsNull(table.ServerNameColumn);
            }

            public bool IsCatalogNameNull()
            {
                return IsNull(table.CatalogNameColumn);
            }

            public bool IsRegistrarProgramPathNull()
            {
                return IsNull(table.RegistrarProgramPathColumn);
            }

            public bool IsAdminProgramPathNull()
            {
                return IsNull(table.AdminProgramPathColumn);
            }

            public bool IsDbCreatorProgramPathNull()
            {
                return IsNull(table.DbCreatorProgramPathColumn);
            }

            public bool IsMessageCenterProgramPathNull()
            {
                return IsNull(table.MessageCenterProgramPathColumn);
            }
        }
    }
}
