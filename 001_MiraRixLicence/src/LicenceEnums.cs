/*
 * Holds the fixed lists of licensable products and licence options as integer enums, along with
 * matching captioned items for Windows Forms binding. In each nested class, the first read of
 * Names builds the list once by pairing every enum value with its Hungarian caption. The list is
 * then cached in a static field, so all callers share one ArrayList. NamesBindingSource wraps that
 * shared list, and ValueMember and DisplayMember name the item properties that a combo box binds
 * to.
 */
using System.Collections;
using System.Windows.Forms;
using Cobra.Util;

namespace MiraRix.Licence
{
    public class LicenceEnums
    {
        public class Products
        {
            /// <summary>
            /// Stays null until the first read of Names fills it. After that, callers get this same
            /// instance, so a change made through one caller shows up for all of them.
            /// </summary>
            private static ArrayList mItems = null;
            public static ArrayList Names
            {
                get
                {
                    if (mItems == null)
                    {
                        mItems = new ArrayList();

                        // A bound list shows the items in this order. Each item pairs the enum's
                        // int with its caption, so a selection read through ValueMember yields the
                        // enum value rather than the text.
                        mItems.Add(new CustomComboBoxItem((int)Value.Service, "Szervíz"));
                        mItems.Add(new CustomComboBoxItem((int)Value.AppartHouse, "Társasház"));
                        mItems.Add(new CustomComboBoxItem((int)Value.Agroffice, "AgrOffice"));
                        mItems.Add(new CustomComboBoxItem((int)Value.Invoicing, "Számlázás"));
                        mItems.Add(new CustomComboBoxItem((int)Value.DebitManagement, "Tartozáskezelés"));
                        mItems.Add(new CustomComboBoxItem((int)Value.ContractRegistry, "Szerződés nyilvántartó"));
                        mItems.Add(new CustomComboBoxItem((int)Value.QuestionnaireProcessing, "Kérdőív kezelő"));
                        mItems.Add(new CustomComboBoxItem((int)Value.RegisterBook, "Iktatás"));
                        mItems.Add(new CustomComboBoxItem((int)Value.TaskManagement, "Feladatkezelés"));
                        mItems.Add(new CustomComboBoxItem((int)Value.GeneralRegistry, "Általános nyilvántartó"));
                    }

                    return mItems;
                }
            }

            /// <summary>
            /// Each read returns a new BindingSource over the same cached list, so separate
            /// controls keep their own current position over shared items.
            /// </summary>
            public static BindingSource NamesBindingSource
            {
                get
                {
                    BindingSource bs = new BindingSource();
                    bs.DataSource = Names;
                    return bs;
                }
            }

            /// <summary>
            /// Windows Forms resolves ValueMember and DisplayMember by property name on each item.
            /// These strings therefore have to match the item type's property names exactly.
            /// </summary>
            public static string ValueMember
            {
                get
                {
                    return "Id";
                }
            }

            public static string DisplayMember
            {
                get
                {
                    return "Name";
                }
            }

            /// <summary>
            /// Ids start at 1, so the 0 that LicenceInformation.ProductId returns when no licence
            /// is loaded matches no product.
            /// </summary>
            public enum Value
            {
                Service = 1,
                AppartHouse = 2,
                Agroffice = 3,
                Invoicing = 4,
                DebitManagement = 5,
                ContractRegistry = 6,
                QuestionnaireProcessing = 7,
                RegisterBook = 8,
                TaskManagement = 9,
                GeneralRegistry = 10
            }
        }

        public class Options
        {
            /// <summary>
            /// Same lazy cache as in Products, holding the option items instead.
            /// </summary>
            private static ArrayList mItems = null;

            public static ArrayList Names
            {
                get
                {
                    if (mItems == null)
                    {
                        mItems = new ArrayList();

                        mItems.Add(new CustomComboBoxItem((int)Value.IsInvoicing, "Számlázás"));
                        mItems.Add(new CustomComboBoxItem((int)Value.IsStockManagement, "Raktárkezelés"));
                        mItems.Add(new CustomComboBoxItem((int)Value.IsCobraContoNet, "CobraContoNet"));
                        mItems.Add(new CustomComboBoxItem((int)Value.IsApartHouse, "Társasház+"));
                        mItems.Add(new CustomComboBoxItem((int)Value.IsTrayProgram, "Tálca program"));
                    }

                    return mItems;
                }
            }

            public static BindingSource NamesBindingSource
            {
                get
                {
                    BindingSource bs = new BindingSource();
                    bs.DataSource = Names;
                    return bs;
                }
            }

            public static string ValueMember
            {
                get
                {
                    return "Id";
                }
            }

            public static string DisplayMember
            {
                get
                {
                    return "Name";
                }
            }

            /// <summary>
            /// LicenceInformation.Loaded switches on these ids. An option row with any other id
            /// sets no flag.
            /// </summary>
            public enum Value
            {
                IsInvoicing = 1,
                IsStockManagement = 2,
                IsCobraContoNet = 3,
                IsApartHouse = 4,
                IsTrayProgram = 5
            }
        }
    }
}
