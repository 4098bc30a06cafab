/*
 * Menu node that also exposes the data item behind its menu entry through IHaveDataItem. The item
 * factory picks this type when a group or record carries data item metadata. Both constructors
 * match the base constructors and only store the item.
 */
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public class IoddMenuWithDataItemViewModel : IoddMenuViewModel, IHaveDataItem
    {
        public IoddMenuWithDataItemViewModel(IMenuItem menu, IIoddItemFactory factory, IIoddItem parent, IDataItem item, bool hasDevice = true)
            : base(menu, factory, parent, hasDevice)
        {
            Item = item;
        }

        public IoddMenuWithDataItemViewModel(IMenuItem menu, IIoddItemFactory factory, string alternativeName, IDataItem item, bool hasDevice = true)
            : base(menu, factory, alternativeName, hasDevice)
        {
            Item = item;
        }

        public IDataItem Item { get; }
    }
}
