/*
 * Reads a licence file, decrypts its text, loads it into a typed data set and shows the product,
 * code, holder, limits, expiry date and options on a form. The constructor stores a folder path,
 * and the caller may set LicName before the form is shown. The Load handler builds the file path,
 * reads and decrypts the file, fills licenceDataSet through PluginParam.ReadXml, then fills the
 * labels. Code, holder and max-user labels are bound to the Licence table through
 * licenceBindingSource, while product, expiry, record limit and options are written by hand. Any
 * exception during loading shows a warning instead of closing the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Cobra.Base;
using Cobra.Util;

namespace MiraRix.Licence
{
    public class LicenceViewForm : BaseForm
    {
        /// <summary>
        /// Holds the two binding sources, so Dispose can release them together.
        /// </summary>
        private IContainer components = null;
        private string path = string.Empty;
        private Label CodeLabel;
        private Label LicenceToLabel;
        private Label ProductLabel;
        private Label ValidToLabel;
        private GroupBox licenceGroupBox;
        private Label ValidToDataLlabel;
        private Label LicenceToDataLabel;
        private Label CodeDataLabel;
        private Label ProductIdDataLabel;
        private BindingSource licenceBindingSource;
        private LicenceDataSet licenceDataSet;
        private BindingSource licenceOptionsBindingSource;
        private Label OptionsDataLabel;
        private Label OptionLabel;
        private Label MaxUserLabel;
        private Label MaxUserDataLabel;
        private Label MaxRecordDataLabel;
        private Label MaxRecordLabel;
        private string mLicName;

        /// <summary>
        /// Releases the container-held components only when disposing is true, then lets the base
        /// form clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the Code, LicenceTo and MaxUser labels are bound to columns here; the other data
        /// labels keep "-" until Load sets them. The BeginInit/EndInit and
        /// SuspendLayout/ResumeLayout pairs bracket this setup.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            CodeLabel = new System.Windows.Forms.Label();
            LicenceToLabel = new System.Windows.Forms.Label();
            ProductLabel = new System.Windows.Forms.Label();
            ValidToLabel = new System.Windows.Forms.Label();
            ProductIdDataLabel = new System.Windows.Forms.Label();
            CodeDataLabel = new System.Windows.Forms.Label();
            licenceBindingSource = new System.Windows.Forms.BindingSource(components);
            licenceDataSet = new LicenceDataSet();
            LicenceToDataLabel = new System.Windows.Forms.Label();
            ValidToDataLlabel = new System.Windows.Forms.Label();
            licenceGroupBox = new System.Windows.Forms.GroupBox();
            OptionsDataLabel = new System.Windows.Forms.Label();
            OptionLabel = new System.Windows.Forms.Label();
            licenceOptionsBindingSource = new System.Windows.Forms.BindingSource(components);
            MaxUserLabel = new System.Windows.Forms.Label();
            MaxUserDataLabel = new System.Windows.Forms.Label();
            MaxRecordLabel = new System.Windows.Forms.Label();
            MaxRecordDataLabel = new System.Windows.Forms.Label();
            MainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(licenceBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(licenceDataSet)).BeginInit();
            licenceGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(licenceOptionsBindingSource)).BeginInit();
            SuspendLayout();
            MainPanel.Controls.Add(licenceGroupBox);
            MainPanel.Padding = new System.Windows.Forms.Padding(6, 3, 6, 6);
            MainPanel.Size = new System.Drawing.Size(359, 199);
            CodeLabel.AutoSize = true;
            CodeLabel.Location = new System.Drawing.Point(6, 39);
            CodeLabel.Name = "CodeLabel";
            CodeLabel.Size = new System.Drawing.Size(62, 13);
            CodeLabel.TabIndex = 105;
            CodeLabel.Text = "Licenszkód:";
            LicenceToLabel.AutoSize = true;
            LicenceToLabel.Location = new System.Drawing.Point(6, 61);
            LicenceToLabel.Name = "LicenceToLabel";
            LicenceToLabel.Size = new System.Drawing.Size(67, 13);
            LicenceToLabel.TabIndex = 103;
            LicenceToLabel.Text = "Felhasználó:";
            ProductLabel.AutoSize = true;
            ProductLabel.Location = new System.Drawing.Point(6, 17);
            ProductLabel.Name = "ProductLabel";
            ProductLabel.Size = new System.Drawing.Size(46, 13);
            ProductLabel.TabIndex = 102;
            ProductLabel.Text = "Termék:";
            ValidToLabel.AutoSize = true;
            ValidToLabel.Location = new System.Drawing.Point(6, 127);
            ValidToLabel.Name = "ValidToLabel";
            ValidToLabel.Size = new System.Drawing.Size(56, 13);
            ValidToLabel.TabIndex = 104;
            ValidToLabel.Text = "Érvényes:";
            ProductIdDataLabel.AutoSize = true;
            ProductIdDataLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            ProductIdDataLabel.Location = new System.Drawing.Point(99, 17);
            ProductIdDataLabel.Name = "ProductIdDataLabel";
            ProductIdDataLabel.Size = new System.Drawing.Size(12, 13);
            ProductIdDataLabel.TabIndex = 106;
            ProductIdDataLabel.Text = "-";
            CodeDataLabel.AutoSize = true;
            CodeDataLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text", licenceBindingSource, "Code", true));
            CodeDataLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            CodeDataLabel.Location = new System.Drawing.Point(99, 39);
            CodeDataLabel.Name = "CodeDataLabel";
            CodeDataLabel.Size = new System.Drawing.Size(12, 13);
            CodeDataLabel.TabIndex = 107;
            CodeDataLabel.Text = "-";
            licenceBindingSource.DataMember = "Licence";
            licenceBindingSource.DataSource = licenceDataSet;
            licenceDataSet.DataSetName = "LicenceDataSet";
            licenceDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            LicenceToDataLabel.AutoSize = true;
            LicenceToDataLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text", licenceBindingSource, "LicenceTo", true));
            LicenceToDataLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            LicenceToDataLabel.Location = new System.Drawing.Point(99, 61);
            LicenceToDataLabel.Name = "LicenceToDataLabel";
            LicenceToDataLabel.Size = new System.Drawing.Size(12, 13);
            LicenceToDataLabel.TabIndex = 108;
            LicenceToDataLabel.Text = "-";
            ValidToDataLlabel.AutoSize = true;
            ValidToDataLlabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            ValidToDataLlabel.Location = new System.Drawing.Point(99, 127);
            ValidToDataLlabel.Name = "ValidToDataLlabel";
            ValidToDataLlabel.Size = new System.Drawing.Size(12, 13);
            ValidToDataLlabel.TabIndex = 109;
            ValidToDataLlabel.Text = "-";
            licenceGroupBox.Controls.Add(MaxRecordDataLabel);
            licenceGroupBox.Controls.Add(MaxRecordLabel);
            licenceGroupBox.Controls.Add(MaxUserDataLabel);
            licenceGroupBox.Controls.Add(MaxUserLabel);
            licenceGroupBox.Controls.Add(OptionsDataLabel);
            licenceGroupBox.Controls.Add(OptionLabel);
            licenceGroupBox.Controls.Add(ProductLabel);
            licenceGroupBox.Controls.Add(ValidToDataLlabel);
            licenceGroupBox.Controls.Add(ValidToLabel);
            licenceGroupBox.Controls.Add(LicenceToDataLabel);
            licenceGroupBox.Controls.Add(LicenceToLabel);
            licenceGroupBox.Controls.Add(CodeDataLabel);
            licenceGroupBox.Controls.Add(CodeLabel);
            licenceGroupBox.Controls.Add(ProductIdDataLabel);
            licenceGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            licenceGroupBox.Location = new System.Drawing.Point(6, 3);
            licenceGroupBox.Name = "licenceGroupBox";
            licenceGroupBox.Size = new System.Drawing.Size(347, 190);
            licenceGroupBox.TabIndex = 110;
            licenceGroupBox.TabStop = false;
            OptionsDataLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            OptionsDataLabel.Location = new System.Drawing.Point(99, 149);
            OptionsDataLabel.Name = "OptionsDataLabel";
            OptionsDataLabel.Size = new System.Drawing.Size(242, 31);
            OptionsDataLabel.TabIndex = 111;
            OptionsDataLabel.Text = "-";
            OptionLabel.AutoSize = true;
            OptionLabel.Location = new System.Drawing.Point(6, 149);
            OptionLabel.Name = "OptionLabel";
            OptionLabel.Size = new System.Drawing.Size(51, 13);
            OptionLabel.TabIndex = 110;
            OptionLabel.Text = "Opció(k):";
            licenceOptionsBindingSource.DataMember = "LicenceOptions";
            licenceOptionsBindingSource.DataSource = licenceDataSet;
            MaxUserLabel.AutoSize = true;
            MaxUserLabel.Location = new System.Drawing.Point(6, 83);
            MaxUserLabel.Name = "MaxUserLabel";
            MaxUserLabel.Size = new System.Drawing.Size(86, 13);
            MaxUserLabel.TabIndex = 112;
            MaxUserLabel.Text = "Max. felhsználó:";
            MaxUserDataLabel.AutoSize = true;
            MaxUserDataLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text", licenceBindingSource, "MaxUser", true));
            MaxUserDataLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            MaxUserDataLabel.Location = new System.Drawing.Point(99, 83);
            MaxUserDataLabel.Name = "MaxUserDataLabel";
            MaxUserDataLabel.Size = new System.Drawing.Size(12, 13);
            MaxUserDataLabel.TabIndex = 113;
            MaxUserDataLabel.Text = "-";
            MaxRecordLabel.AutoSize = true;
            MaxRecordLabel.Location = new System.Drawing.Point(6, 105);
            MaxRecordLabel.Name = "MaxRecordLabel";
            MaxRecordLabel.Size = new System.Drawing.Size(65, 13);
            MaxRecordLabel.TabIndex = 114;
            MaxRecordLabel.Text = "Tétel korlát:";
            MaxRecordDataLabel.AutoSize = true;
            MaxRecordDataLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            MaxRecordDataLabel.Location = new System.Drawing.Point(99, 105);
            MaxRecordDataLabel.Name = "MaxRecordDataLabel";
            MaxRecordDataLabel.Size = new System.Drawing.Size(12, 13);
            MaxRecordDataLabel.TabIndex = 115;
            MaxRecordDataLabel.Text = "-";
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(359, 254);
            MinimumSize = new System.Drawing.Size(255, 89);
            Name = "LicenceViewForm";
            ShowFormStateMenu = false;
            Text = "Licensz adatok megjelenítése";
            Load += new System.EventHandler(LicenceViewForm_Load);
            MainPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(licenceBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(licenceDataSet)).EndInit();
            licenceGroupBox.ResumeLayout(false);
            licenceGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(licenceOptionsBindingSource)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// File name appended to the folder path on load; an empty value selects the default file.
        /// </summary>
        public string LicName
        {
            get { return mLicName; }
            set { mLicName = value; }
        }

        /// <summary>
        /// APath is the folder holding the licence file; LicName starts empty and must be set
        /// before the form loads to take effect.
        /// </summary>
        public LicenceViewForm(string APath)
        {
            InitializeComponent();
            path = APath;
            LicName = string.Empty;
        }

        private void LicenceViewForm_Load(object sender, EventArgs e)
        {
            try
            {
                // LicName is joined with no separator, so it must carry its own leading backslash,
                // as the default does: "Data" + "\\Licence.lic" gives "Data\\Licence.lic".
                if (LicName != string.Empty)
                {
                    path += LicName;
                }
                else
                {
                    path += "\\Licence.lic";
                }
                string str = File.ReadAllText(path);
                // Both tables are emptied before reading so rows from an earlier load do not mix
                // with the new data.
                licenceDataSet.LicenceOptions.Clear();
                licenceDataSet.Licence.Clear();
                // The file holds encrypted text, which must be turned back into XML before ReadXml
                // can parse it.
                str = StringEncryption.Decrypt(str, "ENCRYPTION_KEY_PLACEHOLDER");
                PluginParam.ReadXml(licenceDataSet, str);

                // Only the first Licence row is shown; an empty table throws here and ends up in
                // the warning below.
                LicenceDataSet.LicenceRow lr = (LicenceDataSet.LicenceRow)licenceDataSet.Licence.Rows[0];

                // A ProductId with no matching case leaves the label at "-".
                switch (lr.ProductId)
                {
                    case (int)LicenceEnums.Products.Value.Service:
                        ProductIdDataLabel.Text = "Szervíz program";
                        break;
                    case (int)LicenceEnums.Products.Value.AppartHouse:
                        ProductIdDataLabel.Text = "Társasház program";
                        break;
                    case (int)LicenceEnums.Products.Value.Agroffice:
                        ProductIdDataLabel.Text = "AgrOffice program";
                        break;
                    case (int)LicenceEnums.Products.Value.Invoicing:
                        ProductIdDataLabel.Text = "Számlakészítő";
                        break;
                    case (int)LicenceEnums.Products.Value.DebitManagement:
                        ProductIdDataLabel.Text = "Tartozáskezelés";
                        break;
                    case (int)LicenceEnums.Products.Value.ContractRegistry:
                        ProductIdDataLabel.Text = "Szerződés nyilvántartó";
                        break;
                    case (int)LicenceEnums.Products.Value.QuestionnaireProcessing:
                        ProductIdDataLabel.Text = "Kérdőív kezelő program";
                        break;
                    case (int)LicenceEnums.Products.Value.RegisterBook:
                        ProductIdDataLabel.Text = "Iktató program";
                        break;
                }

                // Uses the current culture's short date format.
                ValidToDataLlabel.Text = lr.ValidTo.ToShortDateString();

                // A null MaxRecord and -1 both mean no limit and are shown as "nincs".
                if (lr.IsMaxRecordNull() || lr.MaxRecord == -1)
                {
                    MaxRecordDataLabel.Text = "nincs";
                }
                else
                {
                    MaxRecordDataLabel.Text = lr.MaxRecord.ToString();
                }

                OptionsDataLabel.Text = string.Empty;
                // Each recognised option adds its name plus ", "; unknown OptionId values are
                // skipped.
                foreach (LicenceDataSet.LicenceOptionsRow optr in licenceDataSet.LicenceOptions.Rows)
                {
                    switch (optr.OptionId)
                    {
                        case (int)LicenceEnums.Options.Value.IsInvoicing:
                            OptionsDataLabel.Text = OptionsDataLabel.Text + "Számlázás, ";
                            break;
                        case (int)LicenceEnums.Options.Value.IsStockManagement:
                            OptionsDataLabel.Text = OptionsDataLabel.Text + "Raktárkezelés, ";
                            break;
                        case (int)LicenceEnums.Options.Value.IsCobraContoNet:
                            OptionsDataLabel.Text = OptionsDataLabel.Text + "Kapcsolódó CobraContoNet, ";
                            break;
                        case (int)LicenceEnums.Options.Value.IsApartHouse:
                            OptionsDataLabel.Text = OptionsDataLabel.Text + "Társasház+, ";
                            break;
                        case (int)LicenceEnums.Options.Value.IsTrayProgram:
                            OptionsDataLabel.Text = OptionsDataLabel.Text + "Tálcaprogram, ";
                            break;
                    }
                }
                // Drops the trailing ", ": "Számlázás, Raktárkezelés, " becomes "Számlázás,
                // Raktárkezelés". The length check keeps Substring from failing on empty text.
                if (OptionsDataLabel.Text.Length > 2)
                {
                    OptionsDataLabel.Text = OptionsDataLabel.Text.Substring(0, OptionsDataLabel.Text.Length - 2);
                }
                // With no recognised options the text is still empty, so "nincs" is shown.
                if (OptionsDataLabel.Text == string.Empty)
                    OptionsDataLabel.Text = "nincs";
            }
            catch (Exception ex)
            {
                // A missing file or failed decryption, parsing or row access all land here. The
                // form stays open with whatever labels were already set.
                CMessageBox.Warning(ex.Message);
            }
        }
    }
}
