/*
 * Base class for document views that show a flex device's variables as a table in one tab. When
 * the current item changes, the subclass decides whether a rebuild is needed. A rebuild disposes
 * the old tabs, builds a single "Flex Variables" tab from GetVariables and GetDescription, and
 * selects it. Tab bar selection flows into SelectedMenu. That setter deactivates the old menu,
 * activates the new one, and passes the tab and its selected data item on to attached listeners.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.CanOpen;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using Ralrarex.Visuals.UserControls.Shared;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using MoreLinq;
using Nito.AsyncEx;
using IMenuItem = Ralrarex.Common.Devices.DeviceMenu.IMenuItem;
using MenuItem = Ralrarex.Common.Devices.DeviceMenu.MenuItem;

namespace Ralrarex.Visuals.UserControls.Flex
{
    public abstract class FlexTableDocBaseViewModel : DocViewModelBase, IHandleTabsOnMyOwn, INeedBusyIndicator, IGroupAware<IDependOnSelectedDataItem>, IGroupAware<IDependOnSelectedTab>
    {
        /// <summary>
        /// These listeners receive the selected menu's data item. Unlike tab listeners, they get
        /// nothing on Attach and wait for the next change.
        /// </summary>
        private readonly IList<IDependOnSelectedDataItem> _dependOnSelectedDataItemList = new List<IDependOnSelectedDataItem>();
        /// <summary>
        /// These listeners receive the selected tab. A new one is handed the current tab at once,
        /// which may be null before any table is built.
        /// </summary>
        private readonly IList<IDependOnSelectedTab> _dependOnSelectedTabList = new List<IDependOnSelectedTab>();
        private readonly IClipboard _clipboard;
        /// <summary>
        /// The header text is recomputed from the protocol type on every rebuild.
        /// </summary>
        private string _indexColumnText;
        private ITabItem _selectedMenu;

        protected FlexTableDocBaseViewModel(IClipboard clipboard)
        {
            _clipboard = clipboard;
            TabBarViewModel = new TabBarViewModel();
            // Every tab bar selection change is routed into SelectedMenu.
            TabBarViewModel.SelectedTabChanged += TabBarViewModel_SelectedTabChanged;
        }

        public ObservableCollection<IIoddItem> Children { get; } = new ObservableCollection<IIoddItem>();

        public TabBarViewModel TabBarViewModel { get; }

        public ITabItem SelectedMenu
        {
            get => _selectedMenu;
            set
            {
                var oldMenu = _selectedMenu;
                // Set returns false when the value is unchanged, so selecting the same menu again
                // triggers no activation or notification.
                if (!Set(ref _selectedMenu, value))
                {
                    return;
                }

                // AsyncContext.Run blocks until the old menu has deactivated and the new one has
                // activated. This keeps the setter synchronous and keeps the two steps from
                // overlapping.
                AsyncContext.Run(async () =>
                    {
                        if (oldMenu is IDeactivate deactivateItem)
                        {
                            await deactivateItem.DeactivateAsync(false);
                        }

                        if (value is IActivate activateItem)
                        {
                            await activateItem.ActivateAsync();
                        }
                    });

                // The handler moves from the old menu to the new one, so only the selected menu's
                // SelectedItem changes reach the data item listeners.
                UnsubscribePropertyChanged(oldMenu);
                SubscribePropertyChanged(value);
                UpdateDependOnSelectedTab();
                UpdateDependOnSelectedDataItem();
            }
        }

        public abstract bool HasDevice { get; }

        public void Attach(IDependOnSelectedDataItem instance)
        {
            _dependOnSelectedDataItemList.Add(instance);
        }

        public void Detach(IDependOnSelectedDataItem instance)
        {
            _dependOnSelectedDataItemList.Remove(instance);
        }

        public void Attach(IDependOnSelectedTab instance)
        {
            _dependOnSelectedTabList.Add(instance);
            instance.SetTab(SelectedMenu);
        }

        public void Detach(IDependOnSelectedTab instance)
        {
            _dependOnSelectedTabList.Remove(instance);
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            // The cast yields null when the item is not an IItemSelectorItemViewModel, and the
            // subclass must handle that case.
            var refreshResult = HandleCurrentItemChanged(item as IItemSelectorItemViewModel);
            if (refreshResult == RefreshNeeded.No)
            {
                return;
            }

            UpdateTable();
        }

        protected abstract RefreshNeeded HandleCurrentItemChanged(IItemSelectorItemViewModel item);

        protected void ClearTabs()
        {
            // Handlers are removed before disposal, so discarded tabs stop calling back into this
            // view model.
            TabBarViewModel.Tabs.ForEach(x => UnsubscribePropertyChanged(x.TabItem));
            TabBarViewModel.Tabs.ForEach(x => (x.TabItem as IDisposable)?.Dispose());
            TabBarViewModel.Clear();
        }

        protected abstract IEnumerable<ISensorVariable> GetVariables();

        protected abstract Ralrarex.Common.Flex.DeviceDescription.FlexDeviceDescription GetDescription();

        private void SubscribePropertyChanged(ITabItem menu)
        {
            // Only IoddNodeItemViewModel menus are watched; other tab item types are ignored.
            if (menu is IoddNodeItemViewModel ioddViewModel)
            {
                ioddViewModel.PropertyChanged += SelectedMenu_PropertyChanged;
            }
        }

        private void UnsubscribePropertyChanged(ITabItem menu)
        {
            if (menu is IoddNodeItemViewModel ioddViewModel)
            {
                ioddViewModel.PropertyChanged -= SelectedMenu_PropertyChanged;
            }
        }

        private void SelectedMenu_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IoddNodeItemViewModel.SelectedItem))
            {
                UpdateDependOnSelectedDataItem();
            }
        }

        private void UpdateDependOnSelectedTab()
        {
            _dependOnSelectedTabList.ForEach(x => x.SetTab(SelectedMenu));
        }

        private void UpdateDependOnSelectedDataItem()
        {
            // Listeners get null when no menu is selected, when the menu is not an
            // IoddNodeItemViewModel, or when its selected item is not an IHaveDataItem.
            _dependOnSelectedDataItemList.ForEach(x => x.SetItem((_selectedMenu as IoddNodeItemViewModel)?.SelectedItem as IHaveDataItem));
        }

        private void UpdateTable()
        {
            ClearTabs();
            AddParametersTab();

            // Set tab selection back to default after table is rebuilt
            TabBarViewModel.SelectedTab = TabBarViewModel.Tabs.First();
        }

        private void AddParametersTab()
        {
            // The header text is needed before the menu is constructed, since it is passed to
            // GenericMenuViewModel.
            _indexColumnText = GetColumnIndexText(GetDescription());

            var valueEditorFactory = new ValueEditorFactory();
            var children = new List<IIoddItem>();
            foreach (var variable in GetVariables())
            {
                // Variables holding child variables become collapsed record rows. All others
                // become CanOpen parameter rows with their own value editor.
                if (variable is ISensorVariable<IEnumerable<ISensorVariable>> variables)
                {
                    children.Add(new FlexRecordViewModel(variables, _clipboard, HasDevice) { IsExpanded = false });
                    continue;
                }

                var valueViewModel = valueEditorFactory.Create(variable);
                // The menu item reuses the data item's id and name and carries the data item and
                // its unit as metadata.
                var menuItem = new MenuItem(variable.Item.Id, variable.Item.Name, MenuItemType.Value);
                menuItem.MetaData.Add(new DataItemMetaData(variable.Item));
                menuItem.MetaData.Add(new UnitMetaData(variable.Item.GetValue<UnitMetaData, IUnit>()));
                var rangeInfo = FlexRangeInfoHelper.GetRangeInfo(variable);
                // The pinning context is passed as null.
                var parameterViewModel = new CanOpenParameterViewModel(menuItem, variable, null, valueViewModel, rangeInfo, _clipboard, HasDevice);
                children.Add(parameterViewModel);
            }

            var parameters = new GenericMenuViewModel("Flex Variables", children, null, _indexColumnText);
            TabBarViewModel.AddTab(new TabViewModel(parameters));
        }

        private void TabBarViewModel_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            // A null selected tab clears SelectedMenu.
            SelectedMenu = TabBarViewModel.SelectedTab?.TabItem;
        }

        private string GetColumnIndexText(FlexDeviceDescription deviceDescription)
        {
            // Both Modbus variants share "ADDRESS", and any protocol not listed falls back to
            // "INDEX".
            switch (deviceDescription.ProtocolType)
            {
                case Common.Flex.Devices.FlexProtocolType.ModBus:
                case Common.Flex.Devices.FlexProtocolType.ModbusTcp:
                    return "ADDRESS";
                case Common.Flex.Devices.FlexProtocolType.XDevCom:
                    return "SLOT-INDEX";
                case Common.Flex.Devices.FlexProtocolType.ModBus64:
                    return "FUNCTION CODE";
                case Common.Flex.Devices.FlexProtocolType.CanAchim:
                    return "COMMAND";
                default:
                    return "INDEX";
            }
        }
    }
}
