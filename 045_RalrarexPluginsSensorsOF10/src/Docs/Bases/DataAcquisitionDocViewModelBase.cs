/*
 * Builds the data-acquisition view: up to three time charts (an intensity line chart, an SSC 1
 * switch-count bar chart and a quality line chart), each created only when the MDC source
 * parameter reports the matching mode. On activation and on every ValueChanged of that parameter,
 * the wanted set (the ShouldBeActive properties) is compared with the created set (non-null chart
 * fields). On a mismatch, all charts are disposed and recreated, then given their graphs and the
 * quality threshold slider. A display-unit change rebuilds everything and activates again. The
 * protected IsMonitoringDoc flag decides which tabbed document this view belongs to and makes the
 * slider read-only.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OF10.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.OF10.Docs.Parametrization;
using Ralrarex.Plugins.Sensors.OF10.Parameter;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OF10.Docs.Bases
{
    public abstract class DataAcquisitionDocViewModelBase : DeviceDocBaseViewModel<OF10DeviceModelBase>
    {
        /// <summary>
        /// Factory for all three charts; kept for the whole lifetime because charts are recreated
        /// whenever the MDC mode or the unit changes.
        /// </summary>
        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// Kept so the unit-changed handler can be unsubscribed from the same instance it was
        /// subscribed to, even if GetParameter later returns another object.
        /// </summary>
        private DisplayModeParameter _displayModeParameter;
        /// <summary>
        /// Set in InitializeMdcParameter; every ShouldBeActive property dereferences it, so
        /// initialization must run before those properties, ActivateContent or
        /// AddValueOverTimeGraphsToCharts are used.
        /// </summary>
        private IMdcSourceParameter _mdcSourceParameter;
        /// <summary>
        /// A null chart field means "not created"; the IsActive properties test exactly that, and
        /// DisposeDeviceDocComponents resets all three to null.
        /// </summary>
        private ILineOverTimeChartAreaViewModel _qualityChart;
        protected ILineOverTimeChartAreaViewModel _signalLevelValueChart;
        private IBarOverTimeChartAreaViewModel _ssc1SwitchCountChart;
        protected bool IsMonitoringDoc;
        /// <summary>
        /// Serializes the dispose, recreate and add-graphs sequence in UpdateActiveCharts so that
        /// no other call observes half-built chart fields.
        /// </summary>
        private readonly object _chartInstancesLock = new object();

        protected DataAcquisitionDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        public override string DisplayName
        {
            get { return DocTitles.DataAcquisition; }
        }

        /// <summary>
        /// The three ShouldBeActive properties give the wanted state from the MDC mode; the three
        /// IsActive properties below give the built state. Any pair that disagrees triggers a
        /// rebuild.
        /// </summary>
        private bool Ssc1SwitchCountChartShouldBeActive
        {
            get { return _mdcSourceParameter.IsSsc1Active(); }
        }

        private bool QualityChartShouldBeActive
        {
            get { return _mdcSourceParameter.IsSsc1QualityActive(); }
        }

        private bool SignalLevelChartShouldBeActive
        {
            get { return _mdcSourceParameter.IsSsc1SignalLevelActive(); }
        }

        private bool SignalLevelChartIsActive
        {
            get { return _signalLevelValueChart != null; }
        }

        private bool Ssc1SwitchCountChartIsActive
        {
            get { return _ssc1SwitchCountChart != null; }
        }

        private bool QualityChartIsActive
        {
            get { return _qualityChart != null; }
        }

        public double Ssc1CountMaxRangeValue
        {
            // The upper bound of the bar chart's value axis is the switch-count parameter's
            // limiter maximum; the direct cast throws if that parameter is not a
            // LongParameterDecoratorBase.
            get { return ((LongParameterDecoratorBase)DeviceModel.GetParameter<Ssc1SwitchCountParameter>()).Limiter.Max; }
        }

        public double Ssc1CountMinRangeValue
        {
            // Fixed lower bound of the bar chart's value axis, passed to the factory together with
            // the maximum above.
            get { return 1; }
        }

        public override int SortingIndex
        {
            // Orders this document first: the SSC document uses 1 and the local user interface
            // document uses 2.
            get { return 0; }
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return IsMonitoringDoc ? item is MonitoringTabbedDocViewModel : item is ParametrizationTabbedDocViewModel;
        }

        protected override void ActivateContent()
        {
            // Rebuilds only on a mismatch, so activating again with an unchanged MDC mode keeps
            // the existing charts and their data.
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
                AddChartSlidersToCharts();
            }

            // Removing before adding keeps exactly one subscription, however many times the view
            // is activated.
            _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
            _mdcSourceParameter.ValueChanged += MdcSourceParameter_ValueChanged;

            // Detaches from the previously held instance before replacing it; otherwise the old
            // parameter would keep calling into this view.
            if (_displayModeParameter != null) _displayModeParameter.UnsubscribeUnitChanged(HandleUnitChangedEvent);
            _displayModeParameter = DeviceModel.GetParameter<DisplayModeParameter>();
            _displayModeParameter.SubscribeUnitChanged(HandleUnitChangedEvent);

            // The base activation runs last, after charts and sliders match the current mode.
            base.ActivateContent();
        }

        protected override void DeactivateContent()
        {
            base.DeactivateContent();

            // May run before InitializeMdcParameter has ever set the field, hence the null check.
            if (_mdcSourceParameter != null)
            {
                _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
            }

            if (_displayModeParameter != null) _displayModeParameter.UnsubscribeUnitChanged(HandleUnitChangedEvent);
        }

        /// <summary>
        /// Adds graphs only to charts that currently exist, so calling it after a partial
        /// initialization (one or two charts) is fine.
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts()
        {
            MeasurementValueSignal measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();

            if (SignalLevelChartIsActive)
            {
                CreatePositionValueDataSource();
            }

            if (Ssc1SwitchCountChartIsActive)
            {
                Ssc1SwitchCountParameter ssc1Parameter = DeviceModel.GetParameter<Ssc1SwitchCountParameter>();
                // In these MDC states the bar chart plots the counter parameter; in the Position
                // state passed below it plots the measurement signal instead.
                var remainingStates = new List<Enum>
                {
                    MdcSourceParameter.States.Ssc1SwitchCounter,
                    MdcSourceParameter.States.Ssc2SwitchCounter
                };
                SetSscXBarLineGraphToCountChart(_ssc1SwitchCountChart, ssc1Parameter, remainingStates, MdcSourceParameter.States.Position, "SSC 1", measurementValueSignal);
            }

            if (QualityChartIsActive)
            {
                CreateQualityValueDataSource();
            }
        }

        protected override void AddChartSlidersToCharts()
        {
            // Only the quality chart carries a slider; without it there is nothing to attach to.
            if (!QualityChartIsActive)
            {
                return;
            }

            QualityBitThresholdLongParameter qualityBitThresholdParameter = DeviceModel.GetParameter<QualityBitThresholdLongParameter>();

            // The slider edits the quality bit threshold parameter directly, and it is read-only
            // in the monitoring variant.
            var slider = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Title = "Threshold",
                Parameter = qualityBitThresholdParameter,
                IsBackgroundLowerFilled = true,
                IsReadOnly = IsMonitoringDoc
            };
            _qualityChart.AddSlider(slider);
        }

        protected override void InitializeDeviceDocComponents()
        {
            // Must come first, because each ShouldBeActive check below reads the parameter fetched
            // here.
            InitializeMdcParameter();

            var charts = new List<IChartAreaViewModel>();

            // Charts are added to the list in a fixed order (signal level, switch count, quality),
            // and that order decides which charts get their time controls linked below.
            if (SignalLevelChartShouldBeActive)
            {
                InitializeSignalLevelChart();
                charts.Add(_signalLevelValueChart);
            }
            
            if (Ssc1SwitchCountChartShouldBeActive)
            {
                InitializeSsc1CountsChart();
                charts.Add(_ssc1SwitchCountChart);
            }

            if (QualityChartShouldBeActive)
            {
                InitializeQualityValueChart();
                charts.Add(_qualityChart);
            }

            // Only the first two charts are linked. For example, with all three active the
            // intensity and count charts share X-axis range control, but the quality chart stays
            // independent.
            if (charts.Count > 1)
            {
                ChartUtils.BindFunctionOfTimeControlsReciprocal(charts[0] as IHaveTimeControls, charts[1] as IHaveTimeControls, TimeControls.XAxisMaxRange);
            }
        }

        protected override void DisposeDeviceDocComponents()
        {
            // The base call disposes the registered components; nulling the fields afterwards
            // makes every IsActive property report false.
            base.DisposeDeviceDocComponents();
            _signalLevelValueChart = null;
            _qualityChart = null;
            _ssc1SwitchCountChart = null;
        }

        /// <summary>
        /// Uses a fresh data source over the measurement value signal on each call, so each rebuild
        /// starts a new graph.
        /// </summary>
        protected void CreatePositionValueDataSource()
        {
            var dataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<MeasurementValueSignal>());
            _signalLevelValueChart.AddGraph("Position over Time", dataSource, SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// Plots the same measurement value signal as the intensity chart, only on the quality
        /// chart.
        /// </summary>
        protected void CreateQualityValueDataSource()
        {
            var dataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<MeasurementValueSignal>());
            _qualityChart.AddGraph("Quality over Time", dataSource, SignalColors.OverTimeValueColor);
        }

        private void HandleUnitChangedEvent(object sender, UnitChangedEventArgs e)
        {
            ReinitializeCharts();
        }

        /// <summary>
        /// A unit change invalidates the axes, so all components are torn down, rebuilt and
        /// composed, and then activated again, which also renews both subscriptions.
        /// </summary>
        private void ReinitializeCharts()
        {
            DisposeDeviceDocComponents();
            InitializeAndComposeDeviceDocComponents();
            ActivateContent();
        }

        private void InitializeMdcParameter()
        {
            _mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
            // Synchronizes the parameter before its mode decides which charts are created.
            _mdcSourceParameter.UpdateIfDynamicOrNotInSync();
        }

        private bool ChartIsActiveButNotInitialized()
        {
            // True when some chart is wanted by the current mode but has not been built yet.
            return (Ssc1SwitchCountChartShouldBeActive && !Ssc1SwitchCountChartIsActive) ||
                   (SignalLevelChartShouldBeActive && !SignalLevelChartIsActive) ||
                   (QualityChartShouldBeActive && !QualityChartIsActive);
        }

        private bool ChartIsNotActiveButInitialized()
        {
            // True when some chart is still built although the current mode no longer wants it.
            return (!Ssc1SwitchCountChartShouldBeActive && Ssc1SwitchCountChartIsActive) ||
                   (!SignalLevelChartShouldBeActive && SignalLevelChartIsActive) ||
                   (!QualityChartShouldBeActive && QualityChartIsActive);
        }

        /// <summary>
        /// Same mismatch test as ActivateContent, run whenever the MDC mode changes while the view
        /// is active.
        /// </summary>
        private void MdcSourceParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
                AddChartSlidersToCharts();
                // Calls the base activation rather than this class's override, so the comparison
                // is not repeated and the subscriptions are not rewired.
                base.ActivateContent(); // Apply changes
            }
        }

        private void UpdateActiveCharts()
        {
            lock (_chartInstancesLock)
            {
                // The rebuild is all-or-nothing: every chart is disposed and the wanted set is
                // created again, even if only one chart changed.
                DisposeDeviceDocComponents();
                InitializeDeviceDocComponents();
                AddValueOverTimeGraphsToCharts();
            }
        }

        private void SetSscXBarLineGraphToCountChart(IBarOverTimeChartAreaViewModel barOverTimeChartAreaVm, ILongParameter sscXCountParameter, IEnumerable<Enum> remainingMdcStates, Enum requiredState, string graphTitle, INumericSignal measurementValueSignal)
        {
            // Clearing first leaves one graph on the chart, even when this runs again for the same
            // chart.
            barOverTimeChartAreaVm.ClearGraphs();

            // The data source switches on the MDC source parameter's state: the signal is used in
            // requiredState, and the counter parameter is used in the remaining states.
            var ssc1CountDataSource = new NumericMdcDependentOverTimeDataSource(_mdcSourceParameter);
            ssc1CountDataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, requiredState);
            ssc1CountDataSource.AddMdcDependentDataSourceParameter(sscXCountParameter, remainingMdcStates);
            barOverTimeChartAreaVm.SetGraph(graphTitle, ssc1CountDataSource, SignalColors.StationaryValueColor);
        }

        private void InitializeQualityValueChart()
        {
            // The axis spans -100 to 100 percent, but auto-scale is enabled below, so the visible
            // Y range follows the data.
            var chartAxisConfig = new ChartAxisConfig("Quality Value over Time", Unit.Percentage, -100, 100);
            _qualityChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                    new ChartTitle("Quality Value over Time"), chartAxisConfig, CreateChartSettingSelector(ChartKeys.QualityValue))
            );
            _qualityChart.AutoScaleYIsActive = true;
        }

        private void InitializeSsc1CountsChart()
        {
            ChartTitle chartTitle = new ChartTitle("SSC 1 Switch Counter over Time");
            // Bar range runs from Ssc1CountMinRangeValue (1) to the limiter maximum of the
            // switch-count parameter.
            _ssc1SwitchCountChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateBarOverTimeChartAreaViewModel(chartTitle, Ssc1CountMinRangeValue, Ssc1CountMaxRangeValue, CreateChartSettingSelector(ChartKeys.Ssc1SwitchCount))
            );
        }

        private void InitializeSignalLevelChart()
        {
            var chartAxisConfig = new ChartAxisConfig("Intensity Value over Time", Unit.Percentage, -100, 100);
            _signalLevelValueChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(new ChartTitle("Intensity Value over Time"), chartAxisConfig, null)
            );
            _signalLevelValueChart.AutoScaleYIsActive = true;
        }
    }
}
