// Stand-in for the maker's framework (Cobra.Util.Developer): binding helpers.
using System.Windows.Forms;

namespace Cobra.Util
{
    public static class Developer
    {
        /// <summary>
        /// Lezárja a kötésforrás folyamatban lévő szerkesztését.
        /// </summary>
        public static void EndEditBinding(BindingSource bindingSource)
        {
            bindingSource.EndEdit();
        }
    }
}
