/*
 * Builds the tabbed IODD parameter view model, either for an IODD file with no device attached or
 * for a connected IO-Link sensor. Both public entry points assemble the same parts (a
 * change-tracker manager, a table variable provider, the IODD's pinning context and a
 * TableItemFactory) and hand them to CreateViewModel. The offline path wraps a NullChangeTracker,
 * reads variables from the IODD through a TableMockSensor, and passes no busy indicator with
 * hasDevice set to false. The device path uses the caller's change tracker and the sensor's own
 * variables and signals. One column factory instance is shared by every item factory and view
 * model this handler creates.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.DeviceMenu;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Services.BusyIndicator;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels;
using Ralrarex.Visuals.Utils;
using Ralrarex.Visuals.Utils.ProcessDataViewer;
using Caliburn.Micro;
using System;
using System.Collections.Generic;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink
{
    public class GenericIoddViewModelHandler
    {
        private readonly IBusyIndicatorService _busyIndicatorService;
        private readonly IClipboard _clipboard;
        private readonly IEnumerable<IDeviceTableContextItemProvider> _contextItemProviders;
        /// <summary>
        /// Created here rather than injected, and the same instance goes to both TableItemFactory
        /// and TabbedIoddViewModel.
        /// </summary>
        private readonly IDeviceTableColumnFactory _deviceTableColumnFactory = new IoddDeviceTableColumnFactory();
        private readonly IIolDeviceMenuFactory _deviceMenuFactory;
        private readonly INotificationService _notificationService;
        private readonly IPinningService _pinningService;
        private readonly IProcessDataItemGenerator _processDataItemGenerator;
        private readonly ISensorVariableFactory _sensorVariableFactory;
        private readonly IIoddStandardValues _standardValues;
        private readonly ITreeViewExpansionReminder _treeViewExpansionReminder;

        public GenericIoddViewModelHandler(IPinningService pinningService, IIoddStandardValues standardValues,
            ITreeViewExpansionReminder treeViewExpansionReminder, ISensorVariableFactory sensorVariableFactory, INotificationService notificationService, IClipboard clipboard,
            IIolDeviceMenuFactory deviceMenuFactory, IProcessDataItemGenerator processDataItemGenerator, IEnumerable<IDeviceTableContextItemProvider> contextItemProviders,
            IBusyIndicatorService busyIndicatorService = null)
        {
            _pinningService = pinningService;
            _standardValues = standardValues;
            _treeViewExpansionReminder = treeViewExpansionReminder;
            _sensorVariableFactory = sensorVariableFactory;
            _notificationService = notificationService;
            _clipboard = clipboard;
            _deviceMenuFactory = deviceMenuFactory;
            _processDataItemGenerator = processDataItemGenerator;
            _contextItemProviders = contextItemProviders;
            // May be null because the parameter is optional; only the device path passes it on to
            // TableItemFactory.
            _busyIndicatorService = busyIndicatorService;
        }

        public Screen CreateForIodd(Iodd iodd, global::Ralrarex.Common.Import.IoLink.MenuSet menuSet)
        {
            // The offline table still gets a manager, but with a NullChangeTracker behind it
            // instead of a caller-supplied tracker.
            var changeTrackerManager = new ChangeTrackerManager(new NullChangeTracker());
            var variableProvider = new OfflineIoddTableVariableProvider(iodd, _sensorVariableFactory);

            // Serves as the sensor argument that TableItemFactory needs when no real device
            // exists; its second argument is null.
            var mockSensor = new TableMockSensor(variableProvider, null);
            var pinningContext = _pinningService.GetContext(iodd);
            // Busy indicator is null and hasDevice is false here, unlike in CreateForDevice.
            var itemFactory = new TableItemFactory(variableProvider, mockSensor, pinningContext, changeTrackerManager, _notificationService, _clipboard, _deviceTableColumnFactory, null, false, _contextItemProviders);

            return CreateViewModel(iodd, menuSet, changeTrackerManager, itemFactory, variableProvider);
        }

        public Screen CreateForDevice(IIoLinkSensor sensor, global::Ralrarex.Common.Import.IoLink.MenuSet menuSet, IChangeTracker changeTracker)
        {
            var iodd = sensor.IoddExt.Iodd;
            var changeTrackerManager = new ChangeTrackerManager(changeTracker);
            // Sensor variables are combined with the sensor's signals, so the table can show live
            // values.
            var variableProvider = new SignalAdaptingTableVariableProvider(sensor.Variables, sensor.GetSignals());

            var pinningContext = _pinningService.GetContext(iodd);
            var itemFactory = new TableItemFactory(variableProvider, sensor, pinningContext, changeTrackerManager, _notificationService, _clipboard, _deviceTableColumnFactory, _busyIndicatorService, sensor != null, _contextItemProviders);

            return CreateViewModel(iodd, menuSet, changeTrackerManager, itemFactory, variableProvider, sensor);
        }

        /// <summary>
        /// Sensor defaults to null, which is how CreateForIodd calls it.
        /// </summary>
        private Screen CreateViewModel(Iodd iodd, global::Ralrarex.Common.Import.IoLink.MenuSet menuSet,
                                        IChangeTrackerManager changeTrackerManager,
                                        ITableItemFactory itemFactory,
                                        ITableVariableProvider variableProvider,
                                        IIoLinkSensor sensor = null)
        {
            var viewModel = new TabbedIoddViewModel(iodd, _deviceMenuFactory, itemFactory, variableProvider, _pinningService, _standardValues, sensor, _treeViewExpansionReminder, changeTrackerManager, _processDataItemGenerator, _deviceTableColumnFactory, _contextItemProviders)
            {
                MenuSet = menuSet
            };

            // Ties the variable provider's lifetime to the view model, so the provider is released
            // when the view model is disposed. The provider is disposed only if it implements
            // IDisposable.
            viewModel.Disposed += (_, _) => (variableProvider as IDisposable)?.Dispose();

            return viewModel;
        }
    }
}
