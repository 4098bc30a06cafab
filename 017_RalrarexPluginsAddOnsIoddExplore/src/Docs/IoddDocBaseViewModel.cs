/*
 * Shows one IODD as a tabbed device view and keeps attached helpers in step with it. When the
 * current item becomes an IoddEntryViewModel, its IODD is fetched from the manager if not yet
 * loaded and assigned to Iodd. That assignment disposes the old tabbed view model and builds a new
 * one with the current menu set. Change notifications from the tabbed view push the selected data
 * item, and on tab changes the selected tab, to attached listeners. A user role selector sets the
 * menu set for the current and later views. The last selected tab is saved per vendor and device
 * key before a switch and restored after it.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.DeviceMenu;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;
using Ralrarex.Plugins.AddOns.IoddExplorer.Pages;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels;
using Ralrarex.Visuals.Utils;
using Ralrarex.Visuals.Utils.ProcessDataViewer;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Docs
{
    public class IoddDocBaseViewModel :
        Common.PluginInterfaces.DocViewModelBase,
        IGroupAware<IIoddUserRoleSelector>,
        IGroupAware<IDependOnSelectedDataItem>,
        IGroupAware<IDependOnSelectedTab>,
        Common.PluginInterfaces.IHandleTabsOnMyOwn,
        Visuals.Utils.INeedBusyIndicator,
        IDisposable,
        ISupportProcessDataViewerCompactMode
    {
        private static readonly ILogger Logger = Common.Logging.Logger<IoddDocBaseViewModel>.Create();

        private readonly IIoddManager _ioddManager;
        /// <summary>
        /// Built once here from the injected dependencies; it creates the tabbed view model for
        /// each IODD.
        /// </summary>
        private readonly GenericIoddViewModelHandler _viewModelHandler;
        /// <summary>
        /// List.Add does no duplicate check, so attaching one instance twice puts it in the list
        /// twice, and Detach removes only one occurrence.
        /// </summary>
        private readonly List<IDependOnSelectedTab> _dependOnSelectedTabList = new List<IDependOnSelectedTab>();
        private readonly IWindowManager _windowManager;
        /// <summary>
        /// Keyed by "VendorId_DeviceId"; for example, vendor 310 and device 1234 give "310_1234".
        /// </summary>
        protected readonly SelectedTabReminder _reminder = new SelectedTabReminder();
        /// <summary>
        /// Holds only one listener; a later Attach replaces the earlier one.
        /// </summary>
        private IDependOnSelectedDataItem _dependOnSelectedDataItem;
        private Iodd _iodd;
        private TabbedIoddViewModel _tabbedIoddViewModel;
        /// <summary>
        /// Stays VersionSpecific until a role selector reports a role.
        /// </summary>
        private MenuSet _menuSet = MenuSet.VersionSpecific;

        private IIoddUserRoleSelector _userRoleSelector;

        public IoddDocBaseViewModel(
            IPinningService pinningService,
            IIoddStandardValues standardValues,
            ITreeViewExpansionReminder treeViewExpansionReminder,
            IIoddManager ioddManager,
            ISensorVariableFactory sensorVariableFactory,
            INotificationService notificationService,
            IClipboard clipboard,
            IIolDeviceMenuFactory deviceMenuFactory,
            IWindowManager windowManager,
            IProcessDataItemGenerator processDataItemGenerator,
            IEnumerable<IDeviceTableContextItemProvider> contextItemProviders)
        {
            DisplayName = "Iodd";

            _ioddManager = ioddManager;
            _windowManager = windowManager;
            _viewModelHandler = new GenericIoddViewModelHandler(
                pinningService,
                standardValues,
                treeViewExpansionReminder,
                sensorVariableFactory,
                notificationService,
                clipboard,
                deviceMenuFactory,
                processDataItemGenerator,
                contextItemProviders);
        }

        public TabbedIoddViewModel TabbedIoddViewModel
        {
            get => _tabbedIoddViewModel;
            set
            {
                if (_tabbedIoddViewModel == value)
                {
                    return;
                }

                _tabbedIoddViewModel = value;
                NotifyOfPropertyChange();
            }
        }

        public Iodd Iodd
        {
            get => _iodd;
            set
            {
                // Assigning the same instance returns early, so the view is not rebuilt.
                if (_iodd == value)
                {
                    return;
                }

                _iodd = value;

                // The old view is unsubscribed and disposed before the new one is built, so its
                // change events no longer reach this class.
                DisposeTabbedIoddViewModel();

                if (_iodd == null)
                {
                    TabbedIoddViewModel = null;
                    return;
                }

                // The `as` cast gives null if the handler returns another type, and then no
                // handler is subscribed. Exceptions from the handler leave this setter after _iodd
                // has already been stored; UpdateCurrentItem catches them.
                TabbedIoddViewModel = _viewModelHandler.CreateForIodd(_iodd, _menuSet) as TabbedIoddViewModel;

                if (_tabbedIoddViewModel != null)
                {
                    _tabbedIoddViewModel.PropertyChanged += TabbedIoddViewModel_PropertyChanged;
                }

                NotifyOfPropertyChange(() => Iodd);
            }
        }

        public virtual void Dispose()
        {
            // Disposes only the current tabbed view model.
            _tabbedIoddViewModel?.Dispose();
        }

        public void Attach(IDependOnSelectedDataItem instance)
        {
            _dependOnSelectedDataItem = instance;

            // A new listener starts with no item until the next selection change.
            _dependOnSelectedDataItem?.SetItem(null);
        }

        public void Detach(IDependOnSelectedDataItem instance)
        {
            // Clears whatever listener is attached, whichever instance is passed.
            _dependOnSelectedDataItem = null;
        }

        public void Attach(IDependOnSelectedTab instance)
        {
            _dependOnSelectedTabList.Add(instance);

            // A new tab listener gets the current tab at once if a view exists.
            if (TabbedIoddViewModel != null)
            {
                instance.SetTab(TabbedIoddViewModel.SelectedMenu);
            }
        }

        public void Detach(IDependOnSelectedTab instance)
        {
            _dependOnSelectedTabList.Remove(instance);
        }

        public void Attach(IIoddUserRoleSelector userRoleSelector)
        {
            if (userRoleSelector == null)
            {
                throw new ArgumentNullException(nameof(userRoleSelector));
            }

            // Switching to a different selector unsubscribes from the old one first. The new one
            // is told the current menu set before its event is hooked.
            if (_userRoleSelector != null && _userRoleSelector != userRoleSelector)
            {
                _userRoleSelector.RoleSelected -= UserRoleSelector_RoleSelected;
            }

            _userRoleSelector = userRoleSelector;
            _userRoleSelector.SelectRole(_menuSet);
            _userRoleSelector.RoleSelected += UserRoleSelector_RoleSelected;
        }

        public void Detach(IIoddUserRoleSelector userRoleSelector)
        {
            // Only the selector that is currently attached is detached; other instances are
            // ignored.
            if (_userRoleSelector != null && _userRoleSelector == userRoleSelector)
            {
                _userRoleSelector.RoleSelected -= UserRoleSelector_RoleSelected;
                _userRoleSelector = null;
            }
        }

        public void HandleCompactMode(bool enableCompactMode)
        {
            // Does nothing while no view exists.
            TabbedIoddViewModel?.HandleCompactMode(enableCompactMode);
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            // Saves the tab of the IODD being left under its vendor and device key before the
            // current item changes.
            if (Iodd != null)
            {
                _reminder.UpdateLastSelectedTab($"{Iodd.VendorId}_{Iodd.DeviceId}", TabbedIoddViewModel.TabBarViewModel);
            }

            base.UpdateCurrentItem(item);

            // Any other kind of item leaves the previous IODD and view in place.
            if (item is not IoddEntryViewModel)
            {
                return;
            }

            if (item is IoddEntryViewModel ioddEntryVm)
            {
                var ioddIndexInfo = ioddEntryVm.IoddIndexInfo;
                if (ioddIndexInfo != null)
                {
                    // The fetched IODD is cached on the index info, so later selections of the
                    // same entry do not call FindIodd again.
                    if (ioddIndexInfo.Iodd == null)
                    {
                        ioddIndexInfo.Iodd = _ioddManager.FindIodd(ioddEntryVm.VendorId, ioddIndexInfo.DeviceId);
                    }

                    try
                    {
                        Iodd = ioddIndexInfo.Iodd;
                    }
                    catch (Exception exception)
                    {
                        // The null-conditional operators let the message be built even when no
                        // IODD was found.
                        var errorMessage =
                            "Could not create IODD device object. Please check logs for further information."
                            + "\n\nDevice Info:\nName:\t" + ioddIndexInfo.Iodd?.DeviceName
                            + "\n" + $"Id:\t{ioddIndexInfo.Iodd?.DeviceId}";

                        Logger.Error(exception, errorMessage);
                        // The dialog is shown through OnUIThread and its task is not awaited.
                        this.OnUIThread(() => _windowManager.ShowDialogAsync(
                            new DialogViewModel(
                                "Error during IO-Device creation ",
                                errorMessage,
                                DialogSize.Small,
                                DefaultButtons.Ok)
                        ));
                        // The setter had already stored the failing IODD when it threw, so
                        // assigning null is not a no-op: it clears _iodd and the tabbed view.
                        Iodd = null;
                    }
                }
            }

            if (Iodd != null)
            {
                // Restores the tab last used for this vendor and device, if one was saved.
                _reminder.SelectLastSelectedTab($"{Iodd.VendorId}_{Iodd.DeviceId}", TabbedIoddViewModel.TabBarViewModel);
            }
        }

        private void DisposeTabbedIoddViewModel()
        {
            if (_tabbedIoddViewModel != null)
            {
                _tabbedIoddViewModel.PropertyChanged -= TabbedIoddViewModel_PropertyChanged;
            }

            _tabbedIoddViewModel?.Dispose();
        }

        private void TabbedIoddViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change recomputes the selected data item. On a process data viewer tab,
            // that tab's selection is used instead, and it becomes null if it is not an
            // IHaveDataItem.
            IHaveDataItem dataItem = _tabbedIoddViewModel.SelectedItem;
            if (_tabbedIoddViewModel.SelectedMenu is ProcessDataViewerTabItemViewModel p)
            {
                dataItem = p.SelectedItem as IHaveDataItem;
            }

            _dependOnSelectedDataItem?.SetItem(dataItem);

            // A null property name means all properties changed, so tab listeners are updated then
            // as well as on a SelectedMenu change.
            if (e.PropertyName == null || e.PropertyName.Equals(nameof(TabbedIoddViewModel.SelectedMenu)))
            {
                UpdateDependOnSelectedTab();
            }
        }

        private void UpdateDependOnSelectedTab()
        {
            _dependOnSelectedTabList.ForEach(x => x.SetTab(TabbedIoddViewModel.SelectedMenu));
        }

        private void UserRoleSelector_RoleSelected(object sender, RoleSelectedEventArgs e)
        {
            // Stored so that IODDs opened later are built with this menu set, and also applied to
            // the current view.
            _menuSet = e.MenuSet;

            if (_tabbedIoddViewModel != null)
            {
                _tabbedIoddViewModel.MenuSet = _menuSet;
            }
        }
    }
}
