// Stand-in for the maker's framework (Cobra.Util.CustomComboBoxItem): an id and a name for a
// combo box list.
namespace Cobra.Util
{
    public class CustomComboBoxItem
    {
        public CustomComboBoxItem(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; private set; }

        public string Name { get; private set; }
    }
}
