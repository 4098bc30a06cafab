/*
 * Keeps a newest-first list of at most 100 event rows for one sensor. The constructor loads the
 * sensor's existing events and subscribes to its event notification. The handler moves each new
 * event onto the UI thread before adding it, because the collection is bound to the view. Names
 * and descriptions come from the sensor's IODD, with the standard values as a fallback. Dispose
 * has to run to detach the handler from the sensor.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink.Definitions;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
	public class EventsViewModel : IoddNodeItemViewModel
	{
		public ObservableCollection<EventViewModel> Events { get; } = new ObservableCollection<EventViewModel>();

		readonly IIoLinkSensor _sensor;
		readonly IIoddStandardValues _standardValues;

		public EventsViewModel(IIoLinkSensor sensorDevice, IIoddStandardValues standardValues) : base("Events")
		{
			// The sensor is required, but the standard values may be null and are then skipped in
			// the lookup.
			_sensor = sensorDevice ?? throw new ArgumentNullException(nameof(sensorDevice));
			_standardValues = standardValues;
			_sensor.EventOccurred += SensorDevice_EventOccurred;

			InitializeEvents();
		}

		/// <summary>
		/// Change is raised only from the event handler; the initial load runs in the constructor,
		/// before anything can bind.
		/// </summary>
		public bool IsNoEventsInfoVisible => Events.Count == 0;

		public override void Dispose()
		{
			base.Dispose();
			_sensor.EventOccurred -= SensorDevice_EventOccurred;
		}

		void InitializeEvents()
		{
			foreach (var e in _sensor.Events)
			{
				AddNewEvent(e);
			}
		}

		void SensorDevice_EventOccurred(object sender, Common.PluginInterfaces.IoLinkMaster.EventOccuredEventArgs e)
		{
			Caliburn.Micro.Execute.BeginOnUIThread(() =>
			{
				AddNewEvent(e.Event);
				NotifyOfPropertyChange(nameof(IsNoEventsInfoVisible));
			});
		}

		void AddNewEvent(Common.Devices.IoLink.Event eventToAdd)
		{
			// The IODD definition wins; the standard values are asked only when it has no entry
			// for the code.
			var desc = _sensor.IoddExt.Iodd.GetEventDescription(eventToAdd.Code) ?? _standardValues?.GetEventDescription(eventToAdd.Code);
			var name = "-";
			var description = "Description not found in IODD";
			if (desc != null)
			{
				name = desc.Name;
				description = desc.Text;
			}
			// Inserting at index 0 keeps the newest event on top, so the last event enumerated
			// during loading ends up first.
			Events.Insert(0, new EventViewModel(eventToAdd, name, description));

			// Once the 101st row is inserted, the oldest row, which is last, is dropped, keeping
			// the count at 100.
			if (Events.Count > 100)
			{
				Events.Remove(Events.Last());
			}
		}
	}
}
