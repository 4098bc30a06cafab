/*
 * Tree node for a device menu or record whose children are built by the item factory when
 * GenerateChildren is called. After building the children, it asks the factory whether one
 * composite read can refresh the whole menu, and ReadFromDeviceAsync then uses that read instead
 * of the base one. The context menu gets read and write entries only when a device is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public class IoddMenuViewModel : IoddConditionalNodeItemViewModel, IIdentity
    {
        private readonly IIoddItemFactory _factory;
        private readonly bool _hasDevice;
        private readonly IMenuItem _menu;

        private Func<Task> _optimizedRecordReadFunc;

        public IoddMenuViewModel(IMenuItem menu, IIoddItemFactory factory, IIoddItem parent, bool hasDevice = true)
            : base(menu.Name, parent)
        {
            _menu = menu;
            _factory = factory;
            _hasDevice = hasDevice;
        }

        /// <summary>
        /// Builds a node with no parent that shows alternativeName instead of the menu's name.
        /// </summary>
        public IoddMenuViewModel(IMenuItem menu, IIoddItemFactory factory, string alternativeName, bool hasDevice = true)
            : base(alternativeName, null)
        {
            _menu = menu;
            _factory = factory;
            _hasDevice = hasDevice;
        }

        public string Header => Name;

        public string UniqueId => _menu.UniqueId;

        /// <summary>
        /// Until GenerateChildren has run, no optimized read is set and the base read is used.
        /// </summary>
        public override async Task ReadFromDeviceAsync()
        {
            if (_optimizedRecordReadFunc != null)
            {
                await _optimizedRecordReadFunc();
                return;
            }

            await base.ReadFromDeviceAsync();
        }

        protected override IEnumerable<IIoddItem> GenerateChildren()
        {
            var list = new List<IIoddItem>();

            foreach (var menu in _menu.Children)
            {
                foreach (var item in _factory.Create(menu, this))
                {
                    list.Add(item);
                }
            }

            // Runs after the children are created. The optimized read is kept only when the
            // factory returns true.
            if (_factory.TryCreateOptimizedRecordRead(_menu, out var optimizedReadFunc))
            {
                _optimizedRecordReadFunc = optimizedReadFunc;
            }

            return list;
        }

        protected override List<ContextMenuItemViewModel> BuildContextMenu()
        {
            var contextMenu = base.BuildContextMenu();

            if (_hasDevice)
            {
                // The lambda starts the read and discards the returned task.
                contextMenu.Add(new ContextMenuItemViewModel("Read from device", () => ReadFromDeviceAsync()));
                // The enabled state of Write is computed once, when the menu is built.
                contextMenu.Add(new ContextMenuItemViewModel("Write to device", WriteToDevice, CheckIfChildrenHaveChanges()));
            }

            return contextMenu;
        }

        private bool CheckIfChildrenHaveChanges()
        {
            // Checks every leaf below this node and counts only parameters whose editor state is
            // LocallyChanged.
            return this.GetLeafItems()
                       .OfType<IIoddParameterViewModel>()
                       .Any(x => x.ValueEditor.State == Editors.ItemState.LocallyChanged);
        }
    }
}
