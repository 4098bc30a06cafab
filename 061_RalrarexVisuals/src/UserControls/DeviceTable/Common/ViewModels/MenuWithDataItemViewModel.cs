using System.Collections.Generic;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels
{
  /// <summary>
  /// Is the ViewModel associated with a IoDD <see cref="Menu"/> or <see cref="MenuRef"/>
  /// node in the Device Menu tree part of the Device Table UI component, which has an associated <see cref="IDataItem"/>.
  /// </summary>
  public class MenuWithDataItemViewModel : MenuViewModel, IHaveDataItem
  {
    /// <summary>
    /// Menu node that also carries its data item, so consumers of IHaveDataItem can reach the item
    /// without inspecting the menu metadata.
    /// </summary>
    public MenuWithDataItemViewModel(IMenuItem menu, ITableItemFactory factory, IItemViewModel parent, IDataItem item, bool hasDevice = true, IEnumerable<IDeviceTableContextItemProvider> contextItemProviders = null)
      : base(menu, factory, parent, hasDevice, contextItemProviders)
    {
      Item = item;
    }

    /// <summary>
    /// Root variant with no parent that shows the alternative name, as in the base class.
    /// </summary>
    public MenuWithDataItemViewModel(IMenuItem menu, ITableItemFactory factory, string alternativeName, IDataItem item, bool hasDevice = true, IEnumerable<IDeviceTableContextItemProvider> contextItemProviders = null)
      : base(menu, factory, alternativeName, hasDevice, contextItemProviders)
    {
      Item = item;
    }

    public IDataItem Item { get; }
  }
}
