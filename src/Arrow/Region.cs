/*
 * A region code paired with display text. ToString returns the description, which the region combo
 * box shows, while Code is what the preferences store.
 */
namespace SDKSupplier.Arrow
{
    public class Region
    {
        public Region()
        {
        }

        public Region(string code, string description)
        {
            Code = code;
            Description = description;
        }

        public string Code { get; set; }

        public string Description { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }
}
