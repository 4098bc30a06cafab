/*
 * Builds the Events document from an event table and a histogram for one event category, both read
 * from the device model's event-log and histogram parameters. On initialisation it creates the
 * table and watches it for selection changes. Each selected entry's status code goes to the
 * attached detail group, if there is one. The histogram starts with Position0. A histogram
 * selection event from an attached group replaces the histogram with one for the new category,
 * unless that category was the last one handled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.EventCharts;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events;
using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.Enums;
using Ralrarex.Visuals.LanneRens;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Events.SubDocs
{
    public sealed class EventDocViewModel : ShowWhenAllReadDocBaseViewModel<HOGxxxDeviceModelBase>,
        IGroupAware<IShowHogEventDetails>,
        IGroupAware<ISelectHogHistogram>
    {
        private readonly IResourceManager _resourceManager;
        private IEventLogParameter _eventLogParameter;
        private EventsOverViewTableViewModel _eventVm;
        private HorizontalHistogramChartViewModel _histogram;
        private EventHistogramParameter _histogramParameter;
        /// <summary>
        /// Only one detail group is held: Attach replaces it, and Detach clears it whichever
        /// instance is passed.
        /// </summary>
        private IShowHogEventDetails _hogEventDetailGroup;
        /// <summary>
        /// Set only by selection events, not by the initial Position0 setup; a selection equal to
        /// it is ignored.
        /// </summary>
        private EventCategory _lastHandledCategory;

        public EventDocViewModel(IDeviceModelManager deviceModelManager, IResourceManager resourceManager) :
            base(deviceModelManager)
        {
            _resourceManager = resourceManager;
        }

        public override string DisplayName => DocTitles.Events;

        public override int SortingIndex => 3;

        public void Attach(ISelectHogHistogram instance)
        {
            // Detach must get the same instance to remove this handler.
            instance.HistogramSelectionChanged += Instance_HistogramSelectionChanged;
        }

        public void Detach(ISelectHogHistogram instance)
        {
            instance.HistogramSelectionChanged -= Instance_HistogramSelectionChanged;
        }

        public void Attach(IShowHogEventDetails instance)
        {
            _hogEventDetailGroup = instance;
        }

        public void Detach(IShowHogEventDetails instance)
        {
            _hogEventDetailGroup = null;
        }

        public override void Dispose()
        {
            if (_eventVm != null)
            {
                _eventVm.PropertyChanged -= EventVm_PropertyChanged;
            }
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // This document belongs to the tabbed events document and to no other item.
            return item is EventsTabbedDocViewModel;
        }

        protected override void InitializeDeviceDocComponents()
        {
            _eventLogParameter = DeviceModel.GetParameter<IEventLogParameter>();
            IEnumerable<HogEventLogEntry> events = _eventLogParameter.GetLogEntries();
            // On re-initialisation the previous table is unhooked, so a discarded table no longer
            // forwards its selections.
            if (_eventVm != null)
            {
                _eventVm.PropertyChanged -= EventVm_PropertyChanged;
            }

            _eventVm =
                AddDeviceDocComponent(new EventsOverViewTableViewModel(events.ToList(), _eventLogParameter));
            _eventVm.PropertyChanged += EventVm_PropertyChanged;

            // Must be set before SetupHistogram, whose entry selectors read this field.
            _histogramParameter = DeviceModel.GetParameter<EventHistogramParameter>();
            SetupHistogram(EventCategory.Position0);
        }

       

        protected override void SetupRelevantParameterCollection()
        {
            var parameters = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<EventLogParameter>(),
                DeviceModel.GetParameter<EventHistogramParameter>()
            };
            _parameterCollection = new ParameterCollection(parameters);
        }


        private void EventVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes and a cleared selection are ignored, so deselecting leaves
            // the detail view as it was.
            if (e.PropertyName != nameof(_eventVm.SelectedItem) || _eventVm.SelectedItem == null)
            {
                return;
            }

            _hogEventDetailGroup?.ShowDetails(_eventVm.SelectedItem.StatusCode);
        }

        private void Instance_HistogramSelectionChanged(object sender, HistogramSelectedEventArgs e)
        {
            // Repeats are filtered before any UI work, so re-selecting the current category
            // rebuilds nothing.
            if (_lastHandledCategory == e.Category)
            {
                return;
            }

            // The old histogram is disposed and removed before the new one is added, so the
            // components never hold two histograms. The category is recorded only after the swap.
            Execute.OnUIThread(() =>
            {
                _histogram.Dispose();
                DeviceDocComponents.Remove(_histogram);

                SetupHistogram(e.Category);

                _lastHandledCategory = e.Category;
            });
        }

        private void SetupHistogram(EventCategory category)
        {
            // The selectors read _histogramParameter each time they are called, so the chart gets
            // current entries. Any category other than Position0, Position1 and Environment shows
            // the info entries.
            Func<IEnumerable<Visuals.ChartArea.Charts.Data.HistogramEntry>> entriesSelector = null;
            switch (category)
            {
                case EventCategory.Position0:
                    entriesSelector = () => { return _histogramParameter.GetPos0Entries(); };
                    break;
                case EventCategory.Position1:
                    entriesSelector = () => { return _histogramParameter.GetPos1Entries(); };
                    break;
                case EventCategory.Environment:
                    entriesSelector = () => { return _histogramParameter.GetEnvEntries(); };
                    break;
                default:
                    entriesSelector = () => { return _histogramParameter.GetInfoEntries(); };
                    break;
            }

            _histogram = AddDeviceDocComponent(
                new HorizontalHistogramChartViewModel(_histogramParameter,
                    entriesSelector, _resourceManager));

            // The title joins the EventHistogram title, a colon and the category's description,
            // such as the Position1 description after the prefix.
            _histogram.SetChartTitle(DocTitles.EventHistogram + ": " + category.GetDescription());
        }
    }
}
