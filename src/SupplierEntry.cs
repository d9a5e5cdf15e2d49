/*
 * Gives COM callers an entry point whose CreateSupplier calls Style.Init, then returns a new
 * ArrowSupplier named "Arrow" for the given client.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Altium.Controls;
using Altium.SDK.Basics;
using Altium.SDK.Base;
using Altium.SDK.Interfaces;

namespace SDKSupplier
{
    /// <summary>
    /// With no class interface generated, COM clients reach this class only through ISupplierEntry.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SupplierEntry : ISupplierEntry
    {
        public object CreateSupplier(DXP.IClient client)
        {
            Style.Init();
            return new ArrowSupplier("Arrow", client);
        }
    }

    public interface ISupplierEntry
    {
        #region Supplier Methods
        object CreateSupplier(DXP.IClient client);
        #endregion
    }
}
