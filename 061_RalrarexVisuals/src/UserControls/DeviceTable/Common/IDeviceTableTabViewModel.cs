using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    /// <summary>
    /// A tab of a device table (a menu tree, the process data viewer); the table follows its
    /// property changes while it is selected.
    /// </summary>
    public interface IDeviceTableTabViewModel : ITabItem
    {
    }
}
