/*
 * Holds a bindable list of event-log entries for a table and tracks the selected entry. The list
 * starts with the entries passed to the constructor. The view model then subscribes to the
 * event-log parameter, and on each value change it reloads every entry from the parameter. Dispose
 * removes that subscription, so the view model keeps reloading until it is disposed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.ViewModels.ItemBindableBase;
using Ralrarex.Visuals.SensorPlugin.Docs;
using System;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Caliburn.Micro;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.EventCharts
{
    public class EventsOverViewTableViewModel : Screen, IDeviceDocComponent, IDisposable
    {
        private readonly IEventLogParameter _eventParameter;
        private HogEventLogEntry _selectedItem;

        public EventsOverViewTableViewModel(List<HogEventLogEntry> eventList, IEventLogParameter eventParameter)
        {
            _eventParameter = eventParameter;
            InitEventListAndParameter(eventList);
        }

        public BindableCollection<HogEventLogEntry> EventList { get; } = new();

        public HogEventLogEntry SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Set raises PropertyChanged for SelectedItem, which EventDocViewModel listens to
                // in order to show the selected event's details.
                Set(ref _selectedItem, value);
            }
        }

        public void Dispose()
        {
            _eventParameter.UnsubscribeValueChanged(EventParameter_ValueChanged);
        }

        private void InitEventListAndParameter(List<HogEventLogEntry> eventList)
        {
            EventList.AddRange(eventList);
            _eventParameter.SubscribeValueChanged(EventParameter_ValueChanged);
        }

        private void EventParameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
        {
            // The parameter event may arrive on any thread, so the reload is queued to the UI
            // thread where the bound collection may be changed.
            Execute.OnUIThreadAsync(() =>
            {
                // Notifications are paused while the list is cleared and refilled, so the view
                // gets one Refresh instead of a change per entry.
                EventList.IsNotifying = false;
                EventList.Clear();
                EventList.AddRange(_eventParameter.GetLogEntries().ToList());
                EventList.IsNotifying = true;
                EventList.Refresh();
                return Task.CompletedTask;
            });
        }
    }
}
