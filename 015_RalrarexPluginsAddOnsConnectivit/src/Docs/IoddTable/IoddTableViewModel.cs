/*
 * Shows an IODD-based parameter table for an IO-Link sensor. Setting Sensor disposes the previous
 * table and, when the sensor has an IODD, builds a new TabbedIoddViewModel with the current menu
 * set and a new change tracker. Group-aware partners attach at run time: a role selector sets the
 * menu set, one consumer follows the selected data item, and any number of consumers follow the
 * selected tab. The table's PropertyChanged relays selection and tab changes to these partners.
 * Disposal of the sensor clears Sensor, which disposes the table.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels;
using Ralrarex.Visuals.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.IoddTable
{
    public sealed class IoddTableViewModel : DocViewModelBase,
        IGroupAware<IIoddUserRoleSelector>,
        IGroupAware<IDependOnSelectedDataItem>,
        IHaveChangeTracker,
        IHandleTabsOnMyOwn,
        INeedBusyIndicator,
        ISupportProcessDataViewerCompactMode, 
        IGroupAware<IDependOnSelectedTab>
    {
        /// <summary>
        /// Builds each table from a sensor, menu set and change tracker.
        /// </summary>
        private readonly GenericIoddViewModelHandler _viewModelHandler;

        /// <summary>
        /// Replaced each time a table is built, and exposed through ChangeTracker.
        /// </summary>
        private ChangeTracker _changeTracker;

        private bool _compactModeEnabled;

        /// <summary>
        /// Only one consumer is held, so a later Attach replaces the earlier one.
        /// </summary>
        private IDependOnSelectedDataItem _dependOnSelectedDataItem;

        private IIoLinkSensor _sensor;

        private TabbedIoddViewModel _tabbedIoddViewModel;

        private IIoddUserRoleSelector _userRoleSelector;

        /// <summary>
        /// Tab consumers; each is told the table's SelectedMenu whenever it changes.
        /// </summary>
        private readonly List<IDependOnSelectedTab> _dependOnSelectedTabList = new List<IDependOnSelectedTab>();

        private readonly ISelectedItemReminder _itemReminder = new SelectedItemReminder();

        /// <summary>
        /// Starts at Observer until a role selector reports a different role; every new table is
        /// built with this value.
        /// </summary>
        private MenuSet _menuSet = MenuSet.Observer;

        public IoddTableViewModel(GenericIoddViewModelHandler viewModelHandler)
        {
            DisplayName = "Iodd";

            _viewModelHandler = viewModelHandler;
        }

        public TabbedIoddViewModel TabbedIoddViewModel
        {
            get => _tabbedIoddViewModel;
            // Every new table, or null, is also handed to _itemReminder before change notification
            // is raised.
            set
            {
                if (_tabbedIoddViewModel == value)
                {
                    return;
                }

                _tabbedIoddViewModel = value;
                _itemReminder.SetTabbedIoddVm(_tabbedIoddViewModel);

                NotifyOfPropertyChange(nameof(TabbedIoddViewModel));
            }
        }

        public IIoLinkSensor Sensor
        {
            get => _sensor;
            // Order matters here: the old sensor's handler is detached and its table disposed
            // before the new value is stored. Assigning the same sensor returns at once and does
            // not rebuild.
            set
            {
                if (_sensor == value)
                {
                    return;
                }

                if (_sensor != null)
                {
                    _sensor.SensorDisposingEvent -= Sensor_SensorDisposingEvent;
                }

                DisposeTabbedIoddViewModel();

                _sensor = value;

                if (_sensor == null)
                {
                    NotifyOfPropertyChange(nameof(Sensor));
                    return;
                }

                _sensor.SensorDisposingEvent += Sensor_SensorDisposingEvent;

                // A new change tracker is made only when a table is built. A sensor without an
                // IODD keeps the previous tracker and leaves TabbedIoddViewModel null.
                if (_sensor.HasIodd)
                {
                    _changeTracker = new ChangeTracker();
                    // The as cast yields null if the handler returns another type. In that case no
                    // PropertyChanged handler is attached.
                    TabbedIoddViewModel = _viewModelHandler.CreateForDevice(_sensor,
                        _menuSet,
                        _changeTracker) as TabbedIoddViewModel;

                    if (TabbedIoddViewModel != null)
                    {
                        TabbedIoddViewModel.PropertyChanged += TabbedIoddViewModel_PropertyChanged;
                    }
                }

                NotifyOfPropertyChange(nameof(Sensor));
            }
        }

        public IChangeTracker ChangeTracker => _changeTracker;

        public void Attach(IDependOnSelectedDataItem instance)
        {
            _dependOnSelectedDataItem = instance;
            // Passes null if no table has been built yet.
            _dependOnSelectedDataItem?.SetItem(_tabbedIoddViewModel?.SelectedItem);
        }

        public void Detach(IDependOnSelectedDataItem instance)
        {
            _dependOnSelectedDataItem = null;
        }
        
        /// <summary>
        /// A consumer attached after a table exists gets the current tab at once; otherwise it
        /// waits for the next SelectedMenu change.
        /// </summary>
        public void Attach(IDependOnSelectedTab instance)
        {
            _dependOnSelectedTabList.Add(instance);

            if (TabbedIoddViewModel != null)
            {
                instance.SetTab(TabbedIoddViewModel.SelectedMenu);
            }
        }
        
        public void Detach(IDependOnSelectedTab instance)
        {
            _dependOnSelectedTabList.Remove(instance);
        }

        /// <summary>
        /// Throws on null and detaches a different, earlier selector. The current menu set is
        /// pushed to the selector before subscribing, so any RoleSelected raised during SelectRole
        /// is not handled here.
        /// </summary>
        public void Attach(IIoddUserRoleSelector userRoleSelector)
        {
            if (userRoleSelector == null)
            {
                throw new ArgumentNullException(nameof(userRoleSelector));
            }

            if (_userRoleSelector != null && _userRoleSelector != userRoleSelector)
            {
                _userRoleSelector.RoleSelected -= UserRoleSelector_RoleSelected;
            }

            _userRoleSelector = userRoleSelector;
            _userRoleSelector.SelectRole(_menuSet);
            _userRoleSelector.RoleSelected += UserRoleSelector_RoleSelected;
        }

        /// <summary>
        /// Passing a selector other than the attached one is ignored.
        /// </summary>
        public void Detach(IIoddUserRoleSelector userRoleSelector)
        {
            if (_userRoleSelector != null && _userRoleSelector == userRoleSelector)
            {
                _userRoleSelector.RoleSelected -= UserRoleSelector_RoleSelected;
                _userRoleSelector = null;
            }
        }

        public void HandleCompactMode(bool enableCompactMode)
        {
            _compactModeEnabled = enableCompactMode;

            // Does nothing if no table exists, for example when the sensor has no IODD.
            TabbedIoddViewModel?.HandleCompactMode(enableCompactMode);
        }

        /// <summary>
        /// A null item or a model that is not IIoLinkSensor leaves Sensor unchanged.
        /// </summary>
        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            if (item?.ItemModel is not IIoLinkSensor deviceModel)
            {
                return;
            }

            Sensor = deviceModel;

            // Without a table there is no menu to restore a selection in.
            if (TabbedIoddViewModel != null)
            {
                _itemReminder.SetLastSelectedInfoVm(deviceModel.CompatibilityId);
            }
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is IoddTablePage;
        }

        /// <summary>
        /// Clearing Sensor detaches this handler and disposes the table.
        /// </summary>
        private void Sensor_SensorDisposingEvent(object sender, EventArgs e)
        {
            if (sender is not IIoLinkSensor)
            {
                return;
            }

            Sensor = null;
        }

        /// <summary>
        /// Stores the role's menu set for tables built later, resets the current change tracker and
        /// applies the menu set to the existing table.
        /// </summary>
        private void UserRoleSelector_RoleSelected(object sender, RoleSelectedEventArgs e)
        {
            _menuSet = e.MenuSet;

            ChangeTracker?.Reset();

            if (_tabbedIoddViewModel != null)
            {
                _tabbedIoddViewModel.MenuSet = _menuSet;
            }
        }

        /// <summary>
        /// On a SelectedItem change, the table's item is relayed, unless the Process Data Viewer
        /// tab is selected. In that case the viewer's own selection is used, which is null if it is
        /// not an IHaveDataItem. The reminder is also updated.
        /// </summary>
        private void TabbedIoddViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(TabbedIoddViewModel.SelectedItem))
            {
                IHaveDataItem item = _tabbedIoddViewModel.SelectedItem;

                if (_tabbedIoddViewModel.SelectedMenu is ProcessDataViewerTabItemViewModel procDataViewerVm)
                {
                    item = procDataViewerVm.SelectedItem as IHaveDataItem;
                }

                _dependOnSelectedDataItem?.SetItem(item);

                var selectedMenu = _tabbedIoddViewModel.SelectedMenu;

                if (selectedMenu != null)
                {
                    _itemReminder.UpdateLastSelectedInfoVm((selectedMenu as IHaveSelectedItem)?.SelectedItem);
                }
            }

            // Tab consumers are updated only for a SelectedMenu change, or for a null name meaning
            // all properties changed.
            if (e.PropertyName != null && !e.PropertyName.Equals(nameof(TabbedIoddViewModel.SelectedMenu)))
            {
                return;
            }

            UpdateDependOnSelectedTab();
        }

        /// <summary>
        /// Detaches the handler before disposing the table, then clears the property, which also
        /// resets the reminder.
        /// </summary>
        private void DisposeTabbedIoddViewModel()
        {
            if (TabbedIoddViewModel != null)
            {
                TabbedIoddViewModel.PropertyChanged -= TabbedIoddViewModel_PropertyChanged;
                TabbedIoddViewModel.Dispose();
                TabbedIoddViewModel = null;
            }
        }
        
        /// <summary>
        /// Assumes a table exists; it is reached only from that table's PropertyChanged event.
        /// </summary>
        private void UpdateDependOnSelectedTab()
        {
            _dependOnSelectedTabList.ForEach(x =>
            {
                x.SetTab(TabbedIoddViewModel.SelectedMenu);
            });
        }
    }
}
