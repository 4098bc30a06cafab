/*
 * Builds the "Process data" node of a device menu tree. When its children are generated, it takes
 * the menu's process-data inputs followed by its outputs. The factory turns each menu item into
 * tree items parented to this node. Every node item produced is expanded at once, so its own
 * children exist as soon as this node's do.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;

    using Ralrarex.Common.Devices.DeviceMenu;

    using MoreLinq;

    public class IoddProcessDataViewModel : IoddNodeItemViewModel
    {
        private readonly DeviceUserMenu _deviceUserMenu;

        private readonly IIoddItemFactory _factory;

        public IoddProcessDataViewModel(DeviceUserMenu deviceUserMenu, IIoddItemFactory factory)
            : base("Process data")
        {
            _deviceUserMenu = deviceUserMenu;
            _factory = factory;
        }

        public string Header => Name;

        protected override IEnumerable<IIoddItem> GenerateChildren()
        {
            IEnumerable<IMenuItem> items = _deviceUserMenu.ProcessDataIn.Concat(_deviceUserMenu.ProcessDataOut);

            List<IIoddItem> children = new List<IIoddItem>();
            foreach (IMenuItem item in items)
            {
                IIoddItem[] factoryItems = _factory.Create(item, this).ToArray();
                children.AddRange(factoryItems);

                // Each node item is cast to IExpandable, so a node item that does not implement it
                // makes generation throw InvalidCastException.
                factoryItems.OfType<IIoddNodeItem>().ForEach(x => ((IExpandable)x).Expand());
            }

            return children;
        }
    }
}
