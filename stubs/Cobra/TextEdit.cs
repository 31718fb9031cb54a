// Stand-in for the maker's framework (Cobra.Custom.TextEdit): a text box with a lookup button.
// Value is bindable; an empty text reads as DBNull.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cobra.Custom
{
    public class TextEdit : UserControl
    {
        private TextBox textBox;
        private Button lookupButton;

        public TextEdit()
        {
            textBox = new TextBox();
            textBox.Name = "textBox";
            textBox.Dock = DockStyle.Fill;
            textBox.TextChanged += new EventHandler(TextBox_TextChanged);

            lookupButton = new Button();
            lookupButton.Name = "lookupButton";
            lookupButton.Text = "...";
            lookupButton.Dock = DockStyle.Right;
            lookupButton.Width = 24;
            lookupButton.Visible = false;
            lookupButton.Click += new EventHandler(LookupButton_Click);

            Controls.Add(textBox);
            Controls.Add(lookupButton);
            Height = 21;
            DataField = new DataField(this);
        }

        public event EventHandler ValueChanged;

        private EventHandler editLookup;

        /// <summary>
        /// A keresőgomb csak akkor látszik, ha van kezelője.
        /// </summary>
        public event EventHandler EditLookup
        {
            add
            {
                editLookup += value;
                lookupButton.Visible = true;
            }
            remove
            {
                editLookup -= value;
            }
        }

        [Bindable(true)]
        public object Value
        {
            get
            {
                if (textBox.Text.Length == 0)
                {
                    return DBNull.Value;
                }

                return textBox.Text;
            }
            set
            {
                textBox.Text = (value == null || value == DBNull.Value) ? string.Empty : value.ToString();
            }
        }

        public DataField DataField { get; private set; }

        public AutoCompleteMode AutoCompleteMode
        {
            get { return textBox.AutoCompleteMode; }
            set { textBox.AutoCompleteMode = value; }
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        private void LookupButton_Click(object sender, EventArgs e)
        {
            if (editLookup != null)
            {
                editLookup(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A szerkesztő mezőjének állapota.
    /// </summary>
    public class DataField
    {
        private TextEdit owner;

        public DataField(TextEdit owner)
        {
            this.owner = owner;
        }

        public bool IsNull
        {
            get { return owner.Value == DBNull.Value; }
        }
    }
}
