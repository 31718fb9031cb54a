// Stand-in for the maker's framework (Cobra.Base.BaseForm): a plain form with the members that
// the project's forms call.
using System.Windows.Forms;

namespace Cobra.Base
{
    /// <summary>
    /// Alap ablak: a leszármazottak a MainPanel-be teszik a vezérlőiket.
    /// </summary>
    public class BaseForm : Form
    {
        protected Panel MainPanel;

        public BaseForm()
        {
            MainPanel = new Panel();
            MainPanel.Name = "MainPanel";
            MainPanel.Dock = DockStyle.Fill;
            Controls.Add(MainPanel);
        }

        /// <summary>
        /// Ablakállapot menü megjelenítése; a helyettesítőben csak tárolt érték.
        /// </summary>
        public bool ShowFormStateMenu { get; set; }
    }
}
