using System;
using System.Data;

namespace MiraRix.Licence
{
    /// <summary>
    /// Licence adatok típusos adathalmaza: a Licence tábla egy sora és a LicenceOptions tábla
    /// opciói, ahogy a Licence.lic tartalmazza őket.
    /// </summary>
    public class LicenceDataSet : DataSet
    {
        private LicenceDataTable tableLicence;
        private LicenceOptionsDataTable tableLicenceOptions;

        public LicenceDataSet()
        {
            DataSetName = "LicenceDataSet";
            tableLicence = new LicenceDataTable();
            tableLicenceOptions = new LicenceOptionsDataTable();
            Tables.Add(tableLicence);
            Tables.Add(tableLicenceOptions);
        }

        public LicenceDataTable Licence
        {
            get { return tableLicence; }
        }

        public LicenceOptionsDataTable LicenceOptions
        {
            get { return tableLicenceOptions; }
        }

        public class LicenceDataTable : DataTable
        {
            public LicenceDataTable() : base("Licence")
            {
                ProductIdColumn = Columns.Add("ProductId", typeof(int));
                LicenceToColumn = Columns.Add("LicenceTo", typeof(string));
                CodeColumn = Columns.Add("Code", typeof(string));
                ValidToColumn = Columns.Add("ValidTo", typeof(DateTime));
                MaxUserColumn = Columns.Add("MaxUser", typeof(int));
                MaxRecordColumn = Columns.Add("MaxRecord", typeof(int));
            }

            public DataColumn ProductIdColumn { get; private set; }
            public DataColumn LicenceToColumn { get; private set; }
            public DataColumn CodeColumn { get; private set; }
            public DataColumn ValidToColumn { get; private set; }
            public DataColumn MaxUserColumn { get; private set; }
            public DataColumn MaxRecordColumn { get; private set; }

            protected override Type GetRowType()
            {
                return typeof(LicenceRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LicenceRow(builder);
            }
        }

        public class LicenceOptionsDataTable : DataTable
        {
            public LicenceOptionsDataTable() : base("LicenceOptions")
            {
                OptionIdColumn = Columns.Add("OptionId", typeof(int));
            }

            public DataColumn OptionIdColumn { get; private set; }

            protected override Type GetRowType()
            {
                return typeof(LicenceOptionsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LicenceOptionsRow(builder);
            }
        }

        public class LicenceRow : DataRow
        {
            private LicenceDataTable table;

            internal LicenceRow(DataRowBuilder builder) : base(builder)
            {
                table = (LicenceDataTable)Table;
            }

            public int ProductId
            {
                get { return (int)this[table.ProductIdColumn]; }
            }

            public string LicenceTo
            {
                get { return (string)this[table.LicenceToColumn]; }
            }

            public string Code
            {
                get { return (string)this[table.CodeColumn]; }
            }

            public DateTime ValidTo
            {
                get { return (DateTime)this[table.ValidToColumn]; }
            }

            public int MaxUser
            {
                get { return (int)this[table.MaxUserColumn]; }
            }

            public int MaxRecord
            {
                get { return (int)this[table.MaxRecordColumn]; }
            }

            public bool IsMaxRecordNull()
            {
                return IsNull(table.MaxRecordColumn);
            }
        }

        public class LicenceOptionsRow : DataRow
        {
            private LicenceOptionsDataTable table;

            internal LicenceOptionsRow(DataRowBuilder builder) : base(builder)
            {
                table = (LicenceOptionsDataTable)Table;
            }

            public int OptionId
            {
                get { return (int)this[table.OptionIdColumn]; }
            }
        }
    }
}
