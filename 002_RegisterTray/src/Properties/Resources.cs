using System.Drawing;
using System.IO;

namespace RegisterTray.Properties
{
    /// <summary>
    /// A program ikonjai és képei, a szerelvénybe ágyazott fájlokból (üres helyőrzők).
    /// Egyszer töltődnek be, utána ugyanaz a példány szolgál.
    /// </summary>
    internal class Resources
    {
        private static Icon contractTrayOk;
        private static Icon contractTrayExpired;
        private static Bitmap databaseTest;

        internal static Icon ContractTray_Ok
        {
            get
            {
                if (contractTrayOk == null)
                {
                    contractTrayOk = new Icon(GetStream("ContractTray_Ok.ico"));
                }

                return contractTrayOk;
            }
        }

        internal static Icon ContractTray_Expired
        {
            get
            {
                if (contractTrayExpired == null)
                {
                    contractTrayExpired = new Icon(GetStream("ContractTray_Expired.ico"));
                }

                return contractTrayExpired;
            }
        }

        internal static Bitmap database_test
        {
            get
            {
                if (databaseTest == null)
                {
                    databaseTest = new Bitmap(GetStream("database_test.png"));
                }

                return databaseTest;
            }
        }

        private static Stream GetStream(string name)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream("RegisterTray.Properties." + name);
        }
    }
}
