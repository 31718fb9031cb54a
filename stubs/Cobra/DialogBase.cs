// Stand-in for the maker's framework (Cobra.Base.DialogBase): a dialog whose OK and Cancel
// buttons drive the virtual validate, accept and reject steps of the derived dialog.
using System;
using System.Windows.Forms;

namespace Cobra.Base
{
    public class DialogBase : BaseForm
    {
        protected Panel FunctionPanel;
        protected Panel DataPanel;
        protected Panel ButtonsPanel;
        protected Panel FunctionSeparatorPanel;
        protected ToolTip baseToolTip;
        private Button okButton;
        private Button cancelButton;

        public DialogBase()
        {
            baseToolTip = new ToolTip();

            DataPanel = new Panel();
            DataPanel.Name = "DataPanel";
            DataPanel.Dock = DockStyle.Fill;

            FunctionSeparatorPanel = new Panel();
            FunctionSeparatorPanel.Name = "FunctionSeparatorPanel";
            FunctionSeparatorPanel.Dock = DockStyle.Bottom;
            FunctionSeparatorPanel.Height = 1;

            okButton = new Button();
            okButton.Name = "okButton";
            okButton.Text = "OK";
            okButton.SetBounds(3, 6, 85, 27);
            okButton.Click += new EventHandler(OkButton_Click);

            cancelButton = new Button();
            cancelButton.Name = "cancelButton";
            cancelButton.Text = "Mégse";
            cancelButton.SetBounds(94, 6, 85, 27);
            cancelButton.Click += new EventHandler(CancelButton_Click);

            ButtonsPanel = new Panel();
            ButtonsPanel.Name = "ButtonsPanel";
            ButtonsPanel.Size = new System.Drawing.Size(185, 37);
            ButtonsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ButtonsPanel.Controls.Add(okButton);
            ButtonsPanel.Controls.Add(cancelButton);

            FunctionPanel = new Panel();
            FunctionPanel.Name = "FunctionPanel";
            FunctionPanel.Dock = DockStyle.Bottom;
            FunctionPanel.Height = 39;
            FunctionPanel.Controls.Add(ButtonsPanel);

            // A kitöltő panel kerül előre, hogy a dokkolás az alsó paneleket vegye előbb.
            MainPanel.Controls.Add(DataPanel);
            MainPanel.Controls.Add(FunctionSeparatorPanel);
            MainPanel.Controls.Add(FunctionPanel);

            AcceptButton = okButton;
            CancelButton = cancelButton;
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Információs sor megjelenítése; a helyettesítőben csak tárolt érték.
        /// </summary>
        public bool ShowInfoLabel { get; set; }

        /// <summary>
        /// Mentés előtti ellenőrzés és adatátvétel; kivétel esetén az ablak nyitva marad.
        /// </summary>
        protected virtual void OnPreValidate()
        {
        }

        protected virtual void AcceptChanges()
        {
        }

        protected virtual void RejectChanges()
        {
        }

        protected virtual bool HasChanges()
        {
            return false;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            try
            {
                OnPreValidate();
                AcceptChanges();
            }
            catch (Exception ex)
            {
                CMessageBox.Warning(this, ex.Message);
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            if (HasChanges())
            {
                RejectChanges();
            }

            DialogResult = DialogResult.Cancel;
        }
    }
}
