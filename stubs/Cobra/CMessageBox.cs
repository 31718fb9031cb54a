// Stand-in for the maker's framework (Cobra.Base.CMessageBox): warnings as standard message boxes.
using System.Windows.Forms;

namespace Cobra.Base
{
    public static class CMessageBox
    {
        private const string WarningCaption = "Figyelmeztetés";

        public static DialogResult Warning(string text)
        {
            return Warning(null, WarningCaption, text);
        }

        public static DialogResult Warning(IWin32Window owner, string text)
        {
            return Warning(owner, WarningCaption, text);
        }

        public static DialogResult Warning(IWin32Window owner, string caption, string text)
        {
            return MessageBox.Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
