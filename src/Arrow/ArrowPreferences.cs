/*
 * Holds the supplier's user name, password and region code and moves them to and from storage
 * through the base SupplierPreferences helpers, under the key names below. Load reads the stored
 * settings, LoadFromString reads an INI-style string from the section named by GetSupplierName,
 * and Save writes the three values back. All three run under one static lock shared by every
 * instance.
 */
using System.Collections.Generic;
using SupplierPreferences;

namespace SDKSupplier.Arrow
{
    public class ArrowPreferences: SupplierPreferences.SupplierPreferences
    {
        public const string ArrowDefaultRegionCode = "na";
        public const string ArrowDefaultRegionDescription = "North America";
        public const string RegionKeyName = "Region";
        public const string UserNameKeyName = "UserName";
        public const string PasswordKeyName = "Password";

        private static readonly object LockObj = new object();

       
        private readonly DXP.IClient client;

        /// <summary>
        /// A new Region object is built on every access, so callers compare regions by Code, not by
        /// reference.
        /// </summary>
        public static Region DefaultRegion { get { return new Region(ArrowDefaultRegionCode, ArrowDefaultRegionDescription); } }

        public ArrowPreferences(DXP.IClient client) : base(client, null, null)
        {
            this.client = client;
        }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string Region { get; set; }

        public override string GetSupplierName()
        {
            return "Arrow";
        }

        public override void Load(string path = null)
        {
            lock (LockObj)
            {
                UserName = GetProperty(path, UserNameKeyName, string.Empty);
                Password = GetProperty(path, PasswordKeyName, string.Empty);
                // A missing region falls back to the default code, while user name and password
                // fall back to empty strings.
                Region = GetProperty(path, RegionKeyName, DefaultRegion.Code);
            }
        }

        public override void LoadFromString(string data)
        {
            lock (LockObj)
            {
                UserName = GetPropertyFromIni(data, GetSupplierName(), UserNameKeyName, string.Empty);
                Password = GetPropertyFromIni(data, GetSupplierName(), PasswordKeyName, string.Empty);
                Region = GetPropertyFromIni(data, GetSupplierName(), RegionKeyName, DefaultRegion.Code);
            }
        }

        public override void Save()
        {
            lock (LockObj)
            {
                SetProperty(UserNameKeyName, UserName);
                SetProperty(PasswordKeyName, Password);
                SetProperty(RegionKeyName, Region);
            }
        }

        /// <summary>
        /// Only the default region is offered, so the options form's combo box always has one item.
        /// </summary>
        public List<Region> GetAvailableRegions()
        {
            return new List<Region> { DefaultRegion };
        }
    }
}
