/*
 * Data manager that the options form's CreateDataManager hands to the options framework; it only
 * keeps the shared preferences and client passed in.
 */
namespace SDKSupplier.Arrow
{
    public class OptionsFormDataManagerSuppliersArrow : DXP.OptionsFormDataManager
    {
        private ArrowPreferences preferences;
        private readonly DXP.IClient client;

        public OptionsFormDataManagerSuppliersArrow(ArrowPreferences preferences, DXP.IClient client)
        {
            this.preferences = preferences;
            this.client = client;
        }
    }
}
