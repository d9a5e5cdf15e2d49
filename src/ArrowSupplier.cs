/*
 * Supplier entry point exposed through COM automation. It creates one ArrowPreferences instance,
 * loads it, and passes that same instance to the search handler and the options form it creates.
 * Settings saved from the form therefore reach later searches. SetState_OptionsImpl reloads the
 * preferences from an options string when one is given, and from storage otherwise.
 */
using System.Runtime.InteropServices;

namespace SDKSupplier
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class ArrowSupplier : SCH.Supplier
    {
        public const string SupplierName = "Arrow";
        private readonly DXP.IClient client;
        private readonly Arrow.ArrowPreferences preferences;

        public ArrowSupplier(string sourceName, DXP.IClient client) : base(sourceName)
        {
            this.client = client;

            this.preferences = new Arrow.ArrowPreferences(client);
            this.preferences.Load();
        }

        protected override SCH.SupplierSearchHandler CreateSupplierSearchHandler()
        {
            return new Arrow.ArrowSearchHandler(SourceName(), preferences);
        }
        
        protected override string DoGetSearchUrl(string partNumber)
        {
            // The part number is inserted as given after the "#st=" fragment marker of the search
            // page link.
            return string.Format("http://parts.arrow.com/item/search/#st={0}", partNumber);
        }

        protected override DXP.IOptionsPage GetOptionsPageImpl()
        {
            return new DXP.OptionsPage(new Arrow.ArrowOptionsForm(preferences, client));
        }

        protected override void SetState_OptionsImpl(string argValue)
        {
            base.SetState_OptionsImpl(argValue);
            if (!string.IsNullOrEmpty(argValue))
            {
                this.preferences.LoadFromString(argValue);
            }
            else
            {
                this.preferences.Load();
            }
        }
    }
}
