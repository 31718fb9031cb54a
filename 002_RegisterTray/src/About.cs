/*
 * An About dialog that only runs its designer setup on top of AboutBase.
 */
using System.Windows.Forms;

namespace RegisterTray
{
    public partial class About : Cobra.Base.AboutBase
    {
        public About()
        {
            InitializeComponent();
        }
    }
}
