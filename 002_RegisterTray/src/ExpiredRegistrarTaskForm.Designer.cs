namespace RegisterTray
{
    partial class ExpiredRegistrarTaskForm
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
            this.taskDataGridView = new System.Windows.Forms.DataGridView();
            this.fileNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.subjectColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.deadlineColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.registrarTaskBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mainFormDataSet = new RegisterTray.MainFormDataSet();
            this.settingsDataSet = new RegisterTray.SettingsDataSet();
            this.registrarTaskTableAdapter = new RegisterTray.MainFormDataSetTableAdapters.RegistrarTaskTableAdapter();
            this.demoLabel = new System.Windows.Forms.Label();
            this.MainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.taskDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.registrarTaskBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainFormDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // MainPanel
            // 
            this.MainPanel.Controls.Add(this.taskDataGridView);
            this.MainPanel.Controls.Add(this.demoLabel);
            this.MainPanel.Padding = new System.Windows.Forms.Padding(6, 3, 6, 6);
            this.MainPanel.Size = new System.Drawing.Size(584, 311);
            // 
            // taskDataGridView
            // 
            this.taskDataGridView.AllowUserToAddRows = false;
            this.taskDataGridView.AllowUserToDeleteRows = false;
            this.taskDataGridView.AutoGenerateColumns = false;
            this.taskDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.fileNumberColumn,
            this.subjectColumn,
            this.descriptionColumn,
            this.deadlineColumn});
            this.taskDataGridView.DataSource = this.registrarTaskBindingSource;
            this.taskDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskDataGridView.Name = "taskDataGridView";
            this.taskDataGridView.ReadOnly = true;
            this.taskDataGridView.RowHeadersVisible = false;
            this.taskDataGridView.TabIndex = 0;
            // 
            // fileNumberColumn
            // 
            this.fileNumberColumn.DataPropertyName = "FileNumber";
            this.fileNumberColumn.HeaderText = "Iktatószám";
            this.fileNumberColumn.Name = "fileNumberColumn";
            this.fileNumberColumn.Width = 110;
            // 
            // subjectColumn
            // 
            this.subjectColumn.DataPropertyName = "Subject";
            this.subjectColumn.HeaderText = "Tárgy";
            this.subjectColumn.Name = "subjectColumn";
            this.subjectColumn.Width = 170;
            // 
            // descriptionColumn
            // 
            this.descriptionColumn.DataPropertyName = "Description";
            this.descriptionColumn.HeaderText = "Teendő";
            this.descriptionColumn.Name = "descriptionColumn";
            this.descriptionColumn.Width = 180;
            // 
            // deadlineColumn
            // 
            this.deadlineColumn.DataPropertyName = "Deadline";
            this.deadlineColumn.HeaderText = "Határidő";
            this.deadlineColumn.Name = "deadlineColumn";
            this.deadlineColumn.Width = 100;
            // 
            // registrarTaskBindingSource
            // 
            this.registrarTaskBindingSource.DataMember = "RegistrarTask";
            this.registrarTaskBindingSource.DataSource = this.mainFormDataSet;
            // 
            // mainFormDataSet
            // 
            this.mainFormDataSet.DataSetName = "MainFormDataSet";
            this.mainFormDataSet.EnforceConstraints = false;
            // 
            // settingsDataSet
            // 
            this.settingsDataSet.DataSetName = "SettingsDataSet";
            this.settingsDataSet.EnforceConstraints = false;
            // 
            // demoLabel
            // 
            this.demoLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.demoLabel.Name = "demoLabel";
            this.demoLabel.Size = new System.Drawing.Size(572, 24);
            this.demoLabel.TabIndex = 1;
            this.demoLabel.Text = "A program demo módban fut, a lejárt határidők nem jelennek meg.";
            this.demoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.demoLabel.Visible = false;
            // 
            // ExpiredRegistrarTaskForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 311);
            this.Name = "ExpiredRegistrarTaskForm";
            this.ShowFormStateMenu = false;
            this.Text = "Lejárt iktatási teendők";
            this.Load += new System.EventHandler(this.ExpiredRegistrarTaskForm_Load);
            this.MainPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.taskDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.registrarTaskBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainFormDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsDataSet)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView taskDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn fileNumberColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn subjectColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn descriptionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn deadlineColumn;
        private System.Windows.Forms.BindingSource registrarTaskBindingSource;
        private RegisterTray.MainFormDataSet mainFormDataSet;
        private RegisterTray.SettingsDataSet settingsDataSet;
        private RegisterTray.MainFormDataSetTableAdapters.RegistrarTaskTableAdapter registrarTaskTableAdapter;
        private System.Windows.Forms.Label demoLabel;
    }
}
