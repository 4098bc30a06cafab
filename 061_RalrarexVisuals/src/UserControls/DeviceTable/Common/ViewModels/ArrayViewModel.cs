/*
 * Shows an array data item as an expandable table node. Each element is wrapped in a generated
 * menu item and handed to the table item factory, with this node as the parent. Reads go through
 * the array's sensor variable on a background task. The context menu gains device read and write
 * entries only when a device is attached.
 */
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels
{
    public class ArrayViewModel : CompositeItemViewModel, Ralrarex.Common.Devices.IIdentity, Ralrarex.Common.Interfaces.IHaveDataItem
    {
        private readonly ICompositeDataItem _arrayItem;
        private readonly IMenuItem _arrayMenuItem;
        private readonly ISensorVariable<IEnumerable<ISensorVariable>> _arrayVariable;
        private readonly bool _hasDevice;
        private readonly ITableItemFactory _tableItemFactory;

        public ArrayViewModel(
            ICompositeDataItem arrayItem,
            ITableItemFactory tableItemFactory,
            ISensorVariable<IEnumerable<ISensorVariable>> arrayVariable,
            IMenuItem arrayMenuItem,
            bool hasDevice) : base(arrayItem.Name, null)
        {
            _arrayItem = arrayItem;
            _tableItemFactory = tableItemFactory;
            _arrayVariable = arrayVariable;
            _arrayMenuItem = arrayMenuItem;
            _hasDevice = hasDevice;
        }

        public string? UniqueId => _arrayItem.Id;
        public IDataItem Item => _arrayItem;

        public override Task ReadFromDeviceAsync()
        {
            // Task.Run keeps the device read off the calling thread. With no array variable, the
            // task completes without doing anything.
            return Task.Run(() => _arrayVariable?.ReadFromDevice());
        }

        protected override IEnumerable<IItemViewModel> GenerateChildren()
        {
            // DataItemMetaData is left out because each element gets its own, describing that
            // element. All other array metadata is passed down to every element.
            var metaDataToInherit = _arrayMenuItem.MetaData.Where(x => x is not DataItemMetaData).ToArray();
            var menuTreeType = _arrayMenuItem.GetMenuTreeType();

            return _arrayItem.Items.SelectMany(i =>
            {
                var menuItem = new MenuItem(i.Id, i.Name, MenuItemType.Value)
                {
                    MetaData =
                    {
                        new DataItemMetaData(i),
                        new MenuTreeTypeMetaData(menuTreeType)
                    }
                };

                // Inherited metadata is added after the element's own DataItemMetaData and
                // MenuTreeTypeMetaData.
                menuItem.MetaData.AddValidRange(metaDataToInherit);

                // The factory can return several view models for one element, and SelectMany
                // flattens them into a single child list. The sequence is deferred, so the factory
                // runs only when the children are enumerated.
                return _tableItemFactory.Create(menuItem, this);
            });
        }

        protected override List<ContextMenuItemViewModel> BuildContextMenu()
        {
            var menu = base.BuildContextMenu();

            // Without a device, only the base menu entries are offered.
            if (_hasDevice)
            {
                menu.Add(new ContextMenuItemViewModel("Read from device", () => ReadFromDeviceAsync(), true));
                menu.Add(new ContextMenuItemViewModel("Write to device", WriteToDevice, true));
            }

            return menu;
        }
    }
}
