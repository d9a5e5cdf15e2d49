/*
 * Pairs a display name with a value; ToString returns the name, which list controls such as combo
 * boxes show for the item.
 */
namespace SDKSupplier.Arrow.Clases
{
    public class ComboboxItem
    {
        public ComboboxItem(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
