/*
 * Keeps a newest-first list of at most 100 event view models for one IO-Link sensor. The
 * constructor fills the list from the sensor's stored events and subscribes to EventOccurred. Each
 * new event is marshalled to the UI thread before it is added, and Dispose detaches the handler.
 * Names and texts are looked up by event code in the sensor's IODD first, then in the standard
 * values.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Caliburn.Micro;

using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels
{
	public class EventsViewModel : CompositeItemViewModel, IDeviceTableTabViewModel
	{
		private readonly IIoLinkSensor _sensor;
		private readonly IIoddStandardValues _standardValues;

		public ObservableCollection<EventViewModel> Events { get; } = new ObservableCollection<EventViewModel>();

		public EventsViewModel(IIoLinkSensor sensorDevice, IIoddStandardValues standardValues) : base("Events", null)
		{
			_sensor = sensorDevice ?? throw new ArgumentNullException(nameof(sensorDevice));
			_standardValues = standardValues;
			_sensor.EventOccurred += SensorDevice_EventOccurred;

			InitializeEvents();
		}

		public bool IsNoEventsInfoVisible => Events.Count is 0;

		public string DisplayName => Name;

		public override void Dispose()
		{
			base.Dispose();
			_sensor.EventOccurred -= SensorDevice_EventOccurred;
		}

		private void InitializeEvents()
		{
			// Each event is inserted at index 0, so the stored order ends up reversed in the list.
			foreach (var sensorEvent in _sensor.Events)
			{
				AddNewEvent(sensorEvent);
			}
		}

		private void SensorDevice_EventOccurred(object? sender, EventOccuredEventArgs e)
		{
			Execute.BeginOnUIThread(() =>
			{
				AddNewEvent(e.Event);
				// Derived from Count, so it needs an explicit notification after the insert.
				NotifyOfPropertyChange(() => IsNoEventsInfoVisible);
			});
		}

		private void AddNewEvent(Ralrarex.Common.Devices.IoLink.Event eventToAdd)
		{
			var eventDescription = _sensor.IoddExt.Iodd.GetEventDescription(eventToAdd.Code)
			                       ?? _standardValues?.GetEventDescription(eventToAdd.Code);

			var name = "-";
			var description = "Description not found in IODD";
			if (eventDescription is not null)
			{
				name = eventDescription.Name;
				description = eventDescription.Text;
			}

			Events.Insert(0, new EventViewModel(eventToAdd, name, description));

			if (Events.Count > 100)
			{
				// Example: the 101st insert makes Count 101, and the oldest entry at the end is
				// dropped.
				Events.Remove(Events.Last());
			}
		}
	}
}
