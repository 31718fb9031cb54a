/*
 * Reads the licence file beside the executable, decrypts it and loads it into a typed dataset
 * whose first Licence row backs the read-only properties. Loaded must run first. Until it finds a
 * row, each row-backed property returns a fixed fallback and every flag stays false. Loaded also
 * sets one flag per option row and two separate demo flags: one from the shape of the licence
 * code, the other for a missing, unreadable or expired licence.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Cobra.Util;

namespace MiraRix.Licence
{
    public class LicenceInformation
    {
        public int ProductId
        {
            get
            {
                if (lrow != null)
                {
                    return lrow.ProductId;
                }

                return 0;
            }
        }

        public string LicenceTo
        {
            get
            {
                if (lrow != null)
                {
                    return lrow.LicenceTo;
                }

                return string.Empty;
            }
        }

        public string LicenceCode
        {
            get
            {
                if (lrow != null)
                {
                    return lrow.Code;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Without a loaded row, the expiry lies a hundred years before today, so any comparison
        /// with today treats it as long expired.
        /// </summary>
        public DateTime ValidTo
        {
            get
            {
                if (lrow != null)
                {
                    return lrow.ValidTo;
                }

                return DateTime.Today.AddYears(-100);
            }
        }

        public int MaxUser
        {
            get
            {
                if (lrow != null)
                {
                    return lrow.MaxUser;
                }

                return 3;
            }
        }

        public int MaxRecord
        {
            get
            {
                if (lrow != null)
                {
                    // A null or negative stored value means no limit. For example, -1 returns
                    // Int32.MaxValue, while 0 stays 0.
                    if (!lrow.IsMaxRecordNull())
                    {                        
                        if (lrow.MaxRecord < 0)
                        {
                            return Int32.MaxValue;
                        }

                        return lrow.MaxRecord;
                    }

                    return Int32.MaxValue;
                }

                return Int32.MaxValue;
            }
        }

        private bool mInvoicing = false;

        public bool IsInvoicing
        {
            get
            {
                return mInvoicing;
            }
        }

        private bool mStockManagement = false;

        public bool IsStockManagement
        {
            get
            {
                return mStockManagement;
            }
        }

        private bool mCobraContoNet = false;

        public bool IsCobraContoNet
        {
            get
            {
                return mCobraContoNet;
            }
        }

        private bool mApartHouse = false;

        public bool IsApartHouse
        {
            get
            {
                return mApartHouse;
            }
        }

        /// <summary>
        /// Driven only by the licence code. IsDemo is the separate flag for a missing, unreadable
        /// or expired licence.
        /// </summary>
        private bool mIsDemoLicense = false;

        public bool IsDemoLicense
        {
            get
            {
                return mIsDemoLicense;
            }
        }

        private bool mIsTrayProgram = false;

        public bool IsTrayProgram
        {
            get
            {
                return mIsTrayProgram;
            }
        }

        private bool mIsDemo = false;

        public bool IsDemo
        {
            get
            {
                return mIsDemo;
            }
        }

        /// <summary>
        /// Set only when Loaded finds at least one Licence row; each row-backed property checks it
        /// for null.
        /// </summary>
        private LicenceDataSet.LicenceRow lrow = null;
        private LicenceDataSet licenceDataSet = new LicenceDataSet();

        /// <summary>
        /// Returns true whenever a Licence row is found, even an expired one. It returns false,
        /// with IsDemo set, when reading or decrypting throws or when the parsed data has no
        /// Licence row.
        /// </summary>
        public bool Loaded()
        {
            string licenceFilePath = Path.GetDirectoryName(Application.ExecutablePath);
            string tmpStr = string.Empty;

            try
            {
                // The file is looked up by a fixed name in the executable's folder, and its whole
                // text is decrypted as one string before parsing.
                tmpStr = File.ReadAllText(licenceFilePath + @"\Licence.lic");
                tmpStr = StringEncryption.Decrypt(tmpStr, "LICENCE_KEY_PLACEHOLDER");
            }
            catch
            {
                mIsDemo = true;
                return false;
            }

            // Clearing both tables keeps rows from an earlier call from mixing with the newly
            // parsed ones.
            licenceDataSet.LicenceOptions.Clear();
            licenceDataSet.Licence.Clear();

            Cobra.Util.PluginParam.ReadXml(licenceDataSet, tmpStr);

            if (licenceDataSet.Licence.Rows.Count == 0)
            {
                mIsDemo = true;
                return false;
            }

            lrow = (LicenceDataSet.LicenceRow)licenceDataSet.Licence.Rows[0];

            // Each matching option row turns on one flag. Unknown ids are skipped, and a repeated
            // id just sets the same flag again.
            foreach (LicenceDataSet.LicenceOptionsRow optRow in licenceDataSet.LicenceOptions.Rows)
            {
                switch (optRow.OptionId)
                {
                    case (int)LicenceEnums.Options.Value.IsInvoicing:
                        mInvoicing = true;
                        break;
                    case (int)LicenceEnums.Options.Value.IsStockManagement:
                        mStockManagement = true;
                        break;
                    case (int)LicenceEnums.Options.Value.IsCobraContoNet:
                        mCobraContoNet = true;
                        break;
                    case (int)LicenceEnums.Options.Value.IsApartHouse:
                        mApartHouse = true;
                        break;
                    case (int)LicenceEnums.Options.Value.IsTrayProgram:
                        mIsTrayProgram = true;
                        break;
                }
            }

            // Checks the second and third characters: a code such as "A-9..." has "-9" at index 1
            // and marks a demo licence, while "A-1..." does not.
            if (lrow.Code.Substring(1, 2) == "-9")
            {
                mIsDemoLicense = true;
            }

            // The comparison is strict, so a licence ending today is still valid. One that ended
            // yesterday sets IsDemo, yet Loaded still returns true and the row's data stays
            // readable.
            if (lrow.ValidTo < DateTime.Today)
            {
                mIsDemo = true;
            }

            return true;
        }
    }
}
