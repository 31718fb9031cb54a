namespace RegisterTray
{
    partial class Settings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.catalogEdit = new Cobra.Custom.TextEdit();
            this.settingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.settingsDataSet = new RegisterTray.SettingsDataSet();
            this.serverEdit = new Cobra.Custom.TextEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.DatabaseGroupBox = new System.Windows.Forms.GroupBox();
            this.ConnectionTestBtn = new System.Windows.Forms.Button();
            this.UserGroupBox = new System.Windows.Forms.GroupBox();
            this.SelectedUserRadioBtn = new System.Windows.Forms.RadioButton();
            this.AllUserRadioBtn = new System.Windows.Forms.RadioButton();
            this.contoUserBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mainFormDataSet = new RegisterTray.MainFormDataSet();
            this.contoUserTableAdapter = new RegisterTray.MainFormDataSetTableAdapters.ContoUserTableAdapter();
            this.MutexModeGroupBox = new System.Windows.Forms.GroupBox();
            this.MutexModeCheckBox = new System.Windows.Forms.CheckBox();
            this.RegistrarPathEdit = new Cobra.Custom.TextEdit();
            this.ProgramPathGroupBox = new System.Windows.Forms.GroupBox();
            this.MessageCenterPathEdit = new Cobra.Custom.TextEdit();
            this.MessageCenterLabel = new System.Windows.Forms.Label();
            this.DbCreatorPathEdit = new Cobra.Custom.TextEdit();
            this.DbCreatorLabel = new System.Windows.Forms.Label();
            this.AdminPathEdit = new Cobra.Custom.TextEdit();
            this.AdminLabel = new System.Windows.Forms.Label();
            this.RegistrarLabel = new System.Windows.Forms.Label();
            this.FunctionPanel.SuspendLayout();
            this.DataPanel.SuspendLayout();
            this.ButtonsPanel.SuspendLayout();
            this.MainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.settingsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsDataSet)).BeginInit();
            this.DatabaseGroupBox.SuspendLayout();
            this.UserGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contoUserBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainFormDataSet)).BeginInit();
            this.MutexModeGroupBox.SuspendLayout();
            this.ProgramPathGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // FunctionPanel
            // 
            this.FunctionPanel.Location = new System.Drawing.Point(0, 400);
            this.FunctionPanel.Size = new System.Drawing.Size(388, 39);
            // 
            // DataPanel
            // 
            this.DataPanel.Controls.Add(this.DatabaseGroupBox);
            this.DataPanel.Controls.Add(this.UserGroupBox);
            this.DataPanel.Controls.Add(this.MutexModeGroupBox);
            this.DataPanel.Controls.Add(this.ProgramPathGroupBox);
            this.DataPanel.Padding = new System.Windows.Forms.Padding(6, 3, 6, 6);
            this.DataPanel.Size = new System.Drawing.Size(388, 400);
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Location = new System.Drawing.Point(201, 1);
            // 
            // FunctionSeparatorPanel
            // 
            this.FunctionSeparatorPanel.Size = new System.Drawing.Size(388, 1);
            // 
            // MainPanel
            // 
            this.MainPanel.Size = new System.Drawing.Size(388, 439);
            // 
            // catalogEdit
            // 
            this.catalogEdit.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.catalogEdit.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.settingsBindingSource, "CatalogName", true));
            this.catalogEdit.Location = new System.Drawing.Point(88, 42);
            this.catalogEdit.Name = "catalogEdit";
            this.catalogEdit.Size = new System.Drawing.Size(279, 21);
            this.catalogEdit.TabIndex = 9;
            this.baseToolTip.SetToolTip(this.catalogEdit, "A szerverben regisztrált adatbázis neve,\r\npl. CobraConto");
            // 
            // settingsBindingSource
            // 
            this.settingsBindingSource.DataMember = "Settings";
            this.settingsBindingSource.DataSource = this.settingsDataSet;
            // 
            // settingsDataSet
            // 
            this.settingsDataSet.DataSetName = "SettingsDataSet";
            this.settingsDataSet.EnforceConstraints = false;
            this.settingsDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // serverEdit
            // 
            this.serverEdit.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.serverEdit.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.settingsBindingSource, "ServerName", true));
            this.serverEdit.Location = new System.Drawing.Point(88, 15);
            this.serverEdit.Name = "serverEdit";
            this.serverEdit.Size = new System.Drawing.Size(279, 21);
            this.serverEdit.TabIndex = 7;
            this.baseToolTip.SetToolTip(this.serverEdit, "Az SQL szerver neve, amihez kapcsolódunk,\r\npl. lokális szerver esetén: .\\SqlExpre" +
        "ss");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(5, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Adatbázis:*";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(5, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Szerver:*";
            // 
            // DatabaseGroupBox
            // 
            this.DatabaseGroupBox.Controls.Add(this.ConnectionTestBtn);
            this.DatabaseGroupBox.Controls.Add(this.serverEdit);
            this.DatabaseGroupBox.Controls.Add(this.catalogEdit);
            this.DatabaseGroupBox.Controls.Add(this.label2);
            this.DatabaseGroupBox.Controls.Add(this.label3);
            this.DatabaseGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DatabaseGroupBox.Location = new System.Drawing.Point(6, 3);
            this.DatabaseGroupBox.Name = "DatabaseGroupBox";
            this.DatabaseGroupBox.Size = new System.Drawing.Size(376, 104);
            this.DatabaseGroupBox.TabIndex = 10;
            this.DatabaseGroupBox.TabStop = false;
            this.DatabaseGroupBox.Text = "Adatbázis";
            // 
            // ConnectionTestBtn
            // 
            this.ConnectionTestBtn.Image = global::RegisterTray.Properties.Resources.database_test;
            this.ConnectionTestBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ConnectionTestBtn.Location = new System.Drawing.Point(237, 69);
            this.ConnectionTestBtn.Name = "ConnectionTestBtn";
            this.ConnectionTestBtn.Size = new System.Drawing.Size(130, 30);
            this.ConnectionTestBtn.TabIndex = 10;
            this.ConnectionTestBtn.Text = "Kapcsolat tesztelése";
            this.ConnectionTestBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ConnectionTestBtn.UseVisualStyleBackColor = true;
            this.ConnectionTestBtn.Click += new System.EventHandler(this.ConnectionTestBtn_Click);
            // 
            // UserGroupBox
            // 
            this.UserGroupBox.Controls.Add(this.SelectedUserRadioBtn);
            this.UserGroupBox.Controls.Add(this.AllUserRadioBtn);
            this.UserGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.UserGroupBox.Location = new System.Drawing.Point(6, 107);
            this.UserGroupBox.Name = "UserGroupBox";
            this.UserGroupBox.Size = new System.Drawing.Size(376, 50);
            this.UserGroupBox.TabIndex = 11;
            this.UserGroupBox.TabStop = false;
            this.UserGroupBox.Text = "Felhasználó";
            // 
            // SelectedUserRadioBtn
            // 
            this.SelectedUserRadioBtn.AutoSize = true;
            this.SelectedUserRadioBtn.Location = new System.Drawing.Point(170, 19);
            this.SelectedUserRadioBtn.Name = "SelectedUserRadioBtn";
            this.SelectedUserRadioBtn.Size = new System.Drawing.Size(130, 17);
            this.SelectedUserRadioBtn.TabIndex = 9;
            this.SelectedUserRadioBtn.TabStop = true;
            this.SelectedUserRadioBtn.Text = "Választott felhasználó";
            this.SelectedUserRadioBtn.UseVisualStyleBackColor = true;
            // 
            // AllUserRadioBtn
            // 
            this.AllUserRadioBtn.AutoSize = true;
            this.AllUserRadioBtn.Checked = true;
            this.AllUserRadioBtn.Location = new System.Drawing.Point(8, 20);
            this.AllUserRadioBtn.Name = "AllUserRadioBtn";
            this.AllUserRadioBtn.Size = new System.Drawing.Size(116, 17);
            this.AllUserRadioBtn.TabIndex = 8;
            this.AllUserRadioBtn.TabStop = true;
            this.AllUserRadioBtn.Text = "Összes felhasználó";
            this.AllUserRadioBtn.UseVisualStyleBackColor = true;
            this.AllUserRadioBtn.CheckedChanged += new System.EventHandler(this.AllUserRadioBtn_CheckedChanged);
            // 
            // contoUserBindingSource
            // 
            this.contoUserBindingSource.DataMember = "ContoUser";
            this.contoUserBindingSource.DataSource = this.mainFormDataSet;
            // 
            // mainFormDataSet
            // 
            this.mainFormDataSet.DataSetName = "MainFormDataSet";
            this.mainFormDataSet.EnforceConstraints = false;
            this.mainFormDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // contoUserTableAdapter
            // 
            this.contoUserTableAdapter.ClearBeforeFill = true;
            // 
            // MutexModeGroupBox
            // 
            this.MutexModeGroupBox.Controls.Add(this.MutexModeCheckBox);
            this.MutexModeGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.MutexModeGroupBox.Location = new System.Drawing.Point(6, 157);
            this.MutexModeGroupBox.Name = "MutexModeGroupBox";
            this.MutexModeGroupBox.Size = new System.Drawing.Size(376, 50);
            this.MutexModeGroupBox.TabIndex = 13;
            this.MutexModeGroupBox.TabStop = false;
            this.MutexModeGroupBox.Text = "Programindítási mód";
            // 
            // MutexModeCheckBox
            // 
            this.MutexModeCheckBox.AutoSize = true;
            this.MutexModeCheckBox.Location = new System.Drawing.Point(8, 21);
            this.MutexModeCheckBox.Name = "MutexModeCheckBox";
            this.MutexModeCheckBox.Size = new System.Drawing.Size(262, 17);
            this.MutexModeCheckBox.TabIndex = 0;
            this.MutexModeCheckBox.Text = "Program indítása több példányban engedélyezett";
            this.MutexModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // RegistrarPathEdit
            // 
            this.RegistrarPathEdit.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.RegistrarPathEdit.Location = new System.Drawing.Point(8, 33);
            this.RegistrarPathEdit.Name = "RegistrarPathEdit";
            this.RegistrarPathEdit.Size = new System.Drawing.Size(359, 21);
            this.RegistrarPathEdit.TabIndex = 12;
            this.RegistrarPathEdit.EditLookup += new System.EventHandler(this.RegistrarPathEdit_EditLookup);
            // 
            // ProgramPathGroupBox
            // 
            this.ProgramPathGroupBox.Controls.Add(this.MessageCenterPathEdit);
            this.ProgramPathGroupBox.Controls.Add(this.MessageCenterLabel);
            this.ProgramPathGroupBox.Controls.Add(this.DbCreatorPathEdit);
            this.ProgramPathGroupBox.Controls.Add(this.DbCreatorLabel);
            this.ProgramPathGroupBox.Controls.Add(this.AdminPathEdit);
            this.ProgramPathGroupBox.Controls.Add(this.AdminLabel);
            this.ProgramPathGroupBox.Controls.Add(this.RegistrarLabel);
            this.ProgramPathGroupBox.Controls.Add(this.RegistrarPathEdit);
            this.ProgramPathGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ProgramPathGroupBox.Location = new System.Drawing.Point(6, 207);
            this.ProgramPathGroupBox.Name = "ProgramPathGroupBox";
            this.ProgramPathGroupBox.Size = new System.Drawing.Size(376, 187);
            this.ProgramPathGroupBox.TabIndex = 14;
            this.ProgramPathGroupBox.TabStop = false;
            this.ProgramPathGroupBox.Text = "Program útvonalak";
            // 
            // MessageCenterPathEdit
            // 
            this.MessageCenterPathEdit.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.MessageCenterPathEdit.Location = new System.Drawing.Point(7, 157);
            this.MessageCenterPathEdit.Name = "MessageCenterPathEdit";
            this.MessageCenterPathEdit.Size = new System.Drawing.Size(359, 21);
            this.MessageCenterPathEdit.TabIndex = 25;
            this.MessageCenterPathEdit.EditLookup += new System.EventHandler(this.MessageCenterPathEdit_EditLookup);
            // 
            // MessageCenterLabel
            // 
            this.MessageCenterLabel.AutoSize = true;
            this.MessageCenterLabel.Location = new System.Drawing.Point(5, 141);
            this.MessageCenterLabel.Name = "MessageCenterLabel";
            this.MessageCenterLabel.Size = new System.Drawing.Size(126, 13);
            this.MessageCenterLabel.TabIndex = 24;
            this.MessageCenterLabel.Text = "Üzenetközpont program:";
            // 
            // DbCreatorPathEdit
            // 
            this.DbCreatorPathEdit.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.DbCreatorPathEdit.Location = new System.Drawing.Point(8, 116);
            this.DbCreatorPathEdit.Name = "DbCreatorPathEdit";
            this.DbCreatorPathEdit.Size = new System.Drawing.Size(359, 21);
            this.DbCreatorPathEdit.TabIndex = 23;
            this.DbCreatorPathEdit.EditLookup += new System.EventHandler(this.DbCreatorPathEdit_EditLookup);
            // 
            // DbCreatorLabel
            // 
            this.DbCreatorLabel.AutoSize = true;
            this.DbCreatorLabel.Location = new System.Drawing.Point(5, 100);
            this.DbCreatorLabel.Name = "DbCreatorLabel";
            this.DbCreatorLabel.Size = new System.Drawing.Size(134, 13);
            this.DbCreatorLabel.TabIndex = 22;
            this.DbCreatorLabel.Text = "Adatbázis kezelő program:";
            // 
            // AdminPathEdit
            // 
            this.AdminPathEdit.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.AdminPathEdit.Location = new System.Drawing.Point(8, 76);
            this.AdminPathEdit.Name = "AdminPathEdit";
            this.AdminPathEdit.Size = new System.Drawing.Size(359, 21);
            this.AdminPathEdit.TabIndex = 21;
            this.AdminPathEdit.EditLookup += new System.EventHandler(this.AdminPathEdit_EditLookup);
            // 
            // AdminLabel
            // 
            this.AdminLabel.AutoSize = true;
            this.AdminLabel.Location = new System.Drawing.Point(5, 60);
            this.AdminLabel.Name = "AdminLabel";
            this.AdminLabel.Size = new System.Drawing.Size(143, 13);
            this.AdminLabel.TabIndex = 20;
            this.AdminLabel.Text = "Felhasználó kezelő program:";
            // 
            // RegistrarLabel
            // 
            this.RegistrarLabel.AutoSize = true;
            this.RegistrarLabel.Location = new System.Drawing.Point(5, 17);
            this.RegistrarLabel.Name = "RegistrarLabel";
            this.RegistrarLabel.Size = new System.Drawing.Size(121, 13);
            this.RegistrarLabel.TabIndex = 14;
            this.RegistrarLabel.Text = "Iktatás kezelő program:";
            // 
            // Settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(388, 494);
            this.Name = "Settings";
            this.ShowFormStateMenu = false;
            this.ShowInfoLabel = false;
            this.Text = "Beállítások";
            this.Shown += new System.EventHandler(this.Settings_Shown);
            this.Load += new System.EventHandler(this.Settings_Load);
            this.FunctionPanel.ResumeLayout(false);
            this.DataPanel.ResumeLayout(false);
            this.ButtonsPanel.ResumeLayout(false);
            this.MainPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.settingsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsDataSet)).EndInit();
            this.DatabaseGroupBox.ResumeLayout(false);
            this.DatabaseGroupBox.PerformLayout();
            this.UserGroupBox.ResumeLayout(false);
            this.UserGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contoUserBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainFormDataSet)).EndInit();
            this.MutexModeGroupBox.ResumeLayout(false);
            this.MutexModeGroupBox.PerformLayout();
            this.ProgramPathGroupBox.ResumeLayout(false);
            this.ProgramPathGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Cobra.Custom.TextEdit catalogEdit;
        private Cobra.Custom.TextEdit serverEdit;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.BindingSource settingsBindingSource;
        private RegisterTray.SettingsDataSet settingsDataSet;
        private System.Windows.Forms.GroupBox UserGroupBox;
        private System.Windows.Forms.GroupBox DatabaseGroupBox;
        private System.Windows.Forms.Button ConnectionTestBtn;
        private System.Windows.Forms.RadioButton SelectedUserRadioBtn;
        private System.Windows.Forms.RadioButton AllUserRadioBtn;
        private RegisterTray.MainFormDataSet mainFormDataSet;
        private System.Windows.Forms.BindingSource contoUserBindingSource;
        private RegisterTray.MainFormDataSetTableAdapters.ContoUserTableAdapter contoUserTableAdapter;
        private System.Windows.Forms.GroupBox MutexModeGroupBox;
        private System.Windows.Forms.CheckBox MutexModeCheckBox;
        private Cobra.Custom.TextEdit RegistrarPathEdit;
        private System.Windows.Forms.GroupBox ProgramPathGroupBox;
        private Cobra.Custom.TextEdit MessageCenterPathEdit;
        private System.Windows.Forms.Label MessageCenterLabel;
        private Cobra.Custom.TextEdit DbCreatorPathEdit;
        private System.Windows.Forms.Label DbCreatorLabel;
        private Cobra.Custom.TextEdit AdminPathEdit;
        private System.Windows.Forms.Label AdminLabel;
        private System.Windows.Forms.Label RegistrarLabel;
    }
}
