/*
 * Builds the tabbed view model for an IODD, either on its own or for a connected sensor. On its
 * own, it creates a sensor variable for each data item in the IODD's variables, process data in
 * and process data out. Each of these reads through a simulated reader and is paired with a null
 * change tracker and no sensor. For a device, it uses the sensor's existing variables and process
 * variables instead. Both paths end in CreateViewModel, which supplies the pinning context, one
 * change tracker manager and a device-present flag.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Types;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
	public class GenericIoddViewModelHandler
	{
		readonly INotificationService _notificationService;
		readonly PinningService _pinningService;
		readonly ISensorVariableFactory _sensorVariableFactory;
		readonly IIoddStandardValues _standardValues;
		readonly ITreeViewExpansionReminder _treeViewExpansionReminder;
		readonly IClipboard _clipboard;
		readonly IDeviceMenuFromDescriptionFactory<Iodd> _deviceMenuFactory;

		public GenericIoddViewModelHandler(PinningService pinningService, IIoddStandardValues standardValues, ITreeViewExpansionReminder treeViewExpansionReminder, ISensorVariableFactory sensorVariableFactory, INotificationService notificationService, IClipboard clipboard, IDeviceMenuFromDescriptionFactory<Iodd> deviceMenuFactory)
		{
			_pinningService = pinningService;
			_standardValues = standardValues;
			_treeViewExpansionReminder = treeViewExpansionReminder;
			_sensorVariableFactory = sensorVariableFactory;
			_notificationService = notificationService;
			_clipboard = clipboard;
			_deviceMenuFactory = deviceMenuFactory;
		}

		/// <summary>
		/// Create a screen for an IODD that is not part of a device
		/// </summary>
		/// <param name="iodd">IODD to be presented</param>
		public Screen CreateForIodd(Iodd iodd, MenuSet menuSet)
		{
			// Passing no sensor makes the item factory treat the items as having no device, so
			// device-only actions are left out.
			return CreateViewModel(iodd, menuSet, CreateVariables(iodd), new NullChangeTracker(), null);
		}

		public Screen CreateForDevice(IIoLinkSensor sensor, MenuSet menuSet, IChangeTracker changeTracker)
		{
			var iodd = sensor.IoddExt.Iodd;
			// Union removes any variable that appears in both sequences and keeps the regular
			// variables ahead of the process variables.
			var variables = sensor.IoddExt.Variables.Union(sensor.IoddExt.ProcessVariables);
			return CreateViewModel(iodd, menuSet, variables.ToList(), changeTracker, sensor);
		}

		List<ISensorVariable> CreateVariables(Iodd iodd)
		{
			var variables = new List<ISensorVariable>();
			foreach (DataItemBase item in iodd.Variables.Enumerate())
			{
				// Each item gets its own simulated reader, and any item the factory returns null
				// for is left out of the list.
				var variable = _sensorVariableFactory.Create(item, new SimulatedDataItemReader());
				if (variable != null)
				{
					variables.Add(variable);
				}
			}
			foreach (DataItemBase item in iodd.ProcessDataIn.Enumerate())
			{
				var variable = _sensorVariableFactory.Create(item, new SimulatedDataItemReader());
				if (variable != null)
				{
					variables.Add(variable);
				}
			}
			foreach (DataItemBase item in iodd.ProcessDataOut.Enumerate())
			{
				var variable = _sensorVariableFactory.Create(item, new SimulatedDataItemReader());
				if (variable != null)
				{
					variables.Add(variable);
				}
			}
			return variables;
		}

		Screen CreateViewModel(Iodd iodd, MenuSet menuSet, List<ISensorVariable> variables, IChangeTracker changeTracker, IIoLinkSensor sensor)
		{
			var pinningContext = _pinningService.GetContext(iodd);
			// The same manager instance goes to both the item factory and the tabbed view model,
			// so the two share one view of changes.
			var changeTrackerManager = new ChangeTrackerManager(changeTracker);
			// The last argument is the device flag: true only when a sensor was given.
			var itemFactory = new IoddItemFactory(variables, pinningContext, changeTrackerManager, _notificationService, _clipboard, sensor != null);
			var result = new TabbedIoddViewModel(iodd, _deviceMenuFactory, itemFactory, _pinningService, _standardValues, sensor, _treeViewExpansionReminder, changeTrackerManager)
			{
				MenuSet = menuSet
			};
			return result;
		}
	}
}
