/*
 * Shows a device's measurement signal as a single line-over-time chart whose variant (plain, min,
 * max, peak-peak, sample-and-hold or sample-and-hold delta) follows the active source reported by
 * the Mdc source parameter. The chart carries the value graph, a two-state quality graph and a
 * read-only pair of overload sliders at minus and plus the nominal process value. ActivateContent
 * compares the chart's tag with the parameter's flags and rebuilds the chart through
 * UpdateActiveCharts when they differ. It then refreshes the Y range, the overload limits and the
 * unit, and subscribes to changes. Later measuring-range and parameter events keep those settings
 * current, and a source change triggers a full rebuild.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases
{
    public abstract class ProcessValueChartDocViewModelBase : DeviceDocBaseViewModel<IDABDeviceModel>
    {
        /// <summary>
        /// Passed in by the constructor; InitializeProcessValueChartWith uses it to create a new
        /// chart each time the chart is rebuilt.
        /// </summary>
        protected readonly IChartAreaFactory ChartAreaFactory;
        /// <summary>
        /// Serialises UpdateActiveCharts, so that disposing, recreating and filling the chart never
        /// interleave between callers.
        /// </summary>
        private readonly object _chartInstancesLock = new object();
        private ICsNominalProcessValueParameter _nominalProcessValueParameter;
        private ICsProcessValueUnitParameter _processValueUnitParameter;
        /// <summary>
        /// Both handlers are created anew in AddChartSlidersToCharts and are null until then, which
        /// is why UpdateOverloadValueHandlers uses null-conditional calls.
        /// </summary>
        private NumericValueHandler<double> _valueHandlerLowerOverload;
        private NumericValueHandler<double> _valueHandlerUpperOverload;
        /// <summary>
        /// Picks the tabbed document this doc is associated with; it is never assigned in this
        /// class, so it stays false unless a derived class sets it.
        /// </summary>
        protected bool IsMonitoringDoc;
        protected IMdcSourceParameter MdcSourceParameter;
        /// <summary>
        /// Holds the only chart; its Tag stores the ChartKeys value it was built for, and
        /// DisposeDeviceDocComponents sets it to null.
        /// </summary>
        protected ILineOverTimeChartAreaViewModel ProcessValueChart;

        protected ProcessValueChartDocViewModelBase(IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            ChartAreaFactory = chartAreaFactory;
        }

        /// <summary>
        /// These six flags come from the Mdc source parameter and say which process value source
        /// should be shown, so InitializeEssentialParameters must have run first.
        /// </summary>
        private bool ProcessValueChartShouldBeActive => MdcSourceParameter.IsProcessValueActive();
        private bool MinProcessValueChartShouldBeActive => MdcSourceParameter.IsMinProcessValueActive();
        private bool MaxProcessValueChartShouldBeActive => MdcSourceParameter.IsMaxProcessValueActive();
        private bool PeakPeakProcessValueChartShouldBeActive => MdcSourceParameter.IsPeakPeakProcessValueActive();

        private bool
            SampleAndHoldProcessValueChartShouldBeActive => MdcSourceParameter.IsSampleAndHoldProcessValueActive();

        private bool SampleAndHoldDeltaProcessValueChartShouldBeActive =>
            MdcSourceParameter.IsSampleAndHoldDeltaProcessValueActive();

        /// <summary>
        /// These six flags compare the current chart's Tag with one key each, so they need
        /// ProcessValueChart to be non-null.
        /// </summary>
        private bool ProcessValueChartIsActive => ProcessValueChart.Tag.Equals(ChartKeys.ProcessValue);
        private bool MinProcessValueChartIsActive => ProcessValueChart.Tag.Equals(ChartKeys.MinProcessValue);
        private bool MaxProcessValueChartIsActive => ProcessValueChart.Tag.Equals(ChartKeys.MaxProcessValue);
        private bool PeakPeakProcessValueChartIsActive => ProcessValueChart.Tag.Equals(ChartKeys.PeakPeakProcessValue);

        private bool SampleAndHoldProcessValueChartIsActive =>
            ProcessValueChart.Tag.Equals(ChartKeys.SampleAndHoldProcessValue);

        private bool SampleAndHoldDeltaProcessValueChartIsActive =>
            ProcessValueChart.Tag.Equals(ChartKeys.SampleAndHoldDeltaProcessValue);

        /// <summary>
        /// Appended after "over Time" in the chart title; it is null by default, which interpolates
        /// as empty text.
        /// </summary>
        protected virtual string ProcessValueChartTitleAppendix { get; }

        /// <summary>
        /// A monitoring doc belongs to the monitoring tabbed document, and any other doc to the
        /// parametrization tabbed document.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            if (!IsMonitoringDoc)
                return item is ParametrizationTabbedDocViewModel;
            return item is MonitoringTabbedDocViewModel;
        }

        protected override void ActivateContent()
        {
            // Rebuilds only when the chart's tag and the flags disagree; for example, a chart
            // tagged ProcessValue while only the min source is active makes both checks true.
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
                UpdateActiveCharts();

            UpdateAxisYRangeOnProcessValueChart();
            UpdateOverloadValueHandlers();
            UpdateUnitOnProcessValueChart();

            // Each handler is removed before it is added, so repeated activations, including the
            // one from MdcSourceParameter_ValueChanged, never register it twice.
            DeviceModel.EvaluableMeasuringRangeChanged -= DeviceModel_EvaluableMeasuringRangeChanged;
            DeviceModel.EvaluableMeasuringRangeChanged += DeviceModel_EvaluableMeasuringRangeChanged;
            MdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
            MdcSourceParameter.ValueChanged += MdcSourceParameter_ValueChanged;
            _nominalProcessValueParameter.ValueChanged -= NominalProcessValueParameter_ValueChanged;
            _nominalProcessValueParameter.ValueChanged += NominalProcessValueParameter_ValueChanged;
            _processValueUnitParameter.ValueChanged -= ProcessValueUnitParameter_ValueChanged;
            _processValueUnitParameter.ValueChanged += ProcessValueUnitParameter_ValueChanged;

            base.ActivateContent();
        }

        protected override void DeactivateContent()
        {
            base.DeactivateContent();

            // The null checks cover deactivation before the device model was set or before the
            // parameters were fetched.
            if (DeviceModel != null)
                DeviceModel.EvaluableMeasuringRangeChanged -= DeviceModel_EvaluableMeasuringRangeChanged;

            if (MdcSourceParameter != null)
                MdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;

            if (_nominalProcessValueParameter != null)
                _nominalProcessValueParameter.ValueChanged -= NominalProcessValueParameter_ValueChanged;

            if (_processValueUnitParameter != null)
                _processValueUnitParameter.ValueChanged -= ProcessValueUnitParameter_ValueChanged;
        }

        /// <summary>
        /// Checks the source flags in a fixed order, so when several are active the first one
        /// listed wins; when none is active it throws ArgumentOutOfRangeException.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            // Must come first, because the flags read below dereference MdcSourceParameter.
            InitializeEssentialParameters();

            if (ProcessValueChartShouldBeActive)
            {
                InitializeProcessValueChartWith(ChartKeys.ProcessValue);
                return;
            }

            if (MinProcessValueChartShouldBeActive)
            {
                InitializeProcessValueChartWith(ChartKeys.MinProcessValue);
                return;
            }

            if (MaxProcessValueChartShouldBeActive)
            {
                InitializeProcessValueChartWith(ChartKeys.MaxProcessValue);
                return;
            }

            if (PeakPeakProcessValueChartShouldBeActive)
            {
                InitializeProcessValueChartWith(ChartKeys.PeakPeakProcessValue);
                return;
            }

            if (SampleAndHoldProcessValueChartShouldBeActive)
            {
                InitializeProcessValueChartWith(ChartKeys.SampleAndHoldProcessValue);
                return;
            }

            if (SampleAndHoldDeltaProcessValueChartShouldBeActive)
            {
                InitializeProcessValueChartWith(ChartKeys.SampleAndHoldDeltaProcessValue);
                return;
            }

            throw new ArgumentOutOfRangeException(nameof(Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces.IHaveDeviceStates.ActualDeviceState));
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            // Clearing first keeps repeated rebuilds from stacking graphs on the chart.
            ProcessValueChart.ClearGraphs();

            // The measurement signal is cast to INumericSignal for the numeric data source, and
            // the graph title is the description of the enum stored in the chart's Tag.
            var signal = (INumericSignal)DeviceModel.GetSignal<IMeasurementValueSignal>();
            var signalOverTimeSource = new NumericSignalOverTimeDataSource(signal, 1d);

            var graphTitle = (ProcessValueChart.Tag as Enum).GetDescription();
            ProcessValueChart.AddGraph(graphTitle, signalOverTimeSource, SignalColors.OverTimeValueColor);
        }

        protected override void AddStateOverTimeGraphsToCharts()
        {
            ProcessValueChart.ClearStateGraphs();

            // The quality bit is drawn as a state band in which state 0 shows as Ok and state 1 as
            // Critical signal in the alert colour.
            var qualitySignal = DeviceModel.GetSignal<IQualityBitStateSignal>();

            var states = new List<StateOverTimeGraphState>
            {
                new StateOverTimeGraphState("Ok", SignalColors.OkColor, 0),
                new StateOverTimeGraphState("Critical signal", SignalColors.AlertColor, 1)
            };
            var qualitySource = new BinaryOverTimeSignalDataSource(qualitySignal, false);

            ProcessValueChart.AddStateGraph("Quality", qualitySource, states, false);
        }

        protected override void AddChartSlidersToCharts()
        {
            // The overload sliders are read-only and kept within the chart range, so their
            // positions come only from the value handlers.
            var overloadRangeConfig = new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Color = SignalColors.AlertColor,
                KeepSliderInChartRange = true,
                TitleUpperSlider = "Overload",
                TitleLowerSlider = "Overload",
                LowerSliderTitleHorizontalLocation = ChartSliderHorizontalTitleLocation.Right,
                UpperSliderTitleHorizontalLocation = ChartSliderHorizontalTitleLocation.Right,
                IsReadOnly = true
            };

            // New handlers on every rebuild replace the ones bound to the previous chart, and
            // UpdateOverloadValueHandlers then seeds them from the nominal value.
            _valueHandlerLowerOverload = new NumericValueHandler<double>();
            _valueHandlerUpperOverload = new NumericValueHandler<double>();

            ProcessValueChart.AddRangeSlider(overloadRangeConfig, _valueHandlerLowerOverload, _valueHandlerUpperOverload, true);

            UpdateOverloadValueHandlers();
        }

        protected override void DisposeDeviceDocComponents()
        {
            base.DisposeDeviceDocComponents();

            // Cleared after base disposal; the chart-is-active flags would throw until
            // InitializeDeviceDocComponents assigns a new chart.
            ProcessValueChart = null;
        }

        protected virtual void InitializeEssentialParameters()
        {
            // ActivateContent and the event handlers read these three parameters without null
            // checks, except UpdateUnitOnProcessValueChart for the unit parameter.
            MdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
            _processValueUnitParameter = DeviceModel.GetParameter<ICsProcessValueUnitParameter>();

            _nominalProcessValueParameter = DeviceModel.GetParameter<ICsNominalProcessValueParameter>();
        }

        /// <summary>
        /// True when some source flag is set but the chart carries another key, since each term
        /// reads "flag set implies tag matches". With min active and tag ProcessValue, the min term
        /// is false, so the result is true.
        /// </summary>
        protected virtual bool ChartIsActiveButNotInitialized()
        {
            return !((!ProcessValueChartShouldBeActive || ProcessValueChartIsActive) &&
                     (!MinProcessValueChartShouldBeActive || MinProcessValueChartIsActive) &&
                     (!MaxProcessValueChartShouldBeActive || MaxProcessValueChartIsActive) &&
                     (!PeakPeakProcessValueChartShouldBeActive || PeakPeakProcessValueChartIsActive) &&
                     (!SampleAndHoldProcessValueChartShouldBeActive || SampleAndHoldProcessValueChartIsActive) &&
                     (!SampleAndHoldDeltaProcessValueChartShouldBeActive || SampleAndHoldDeltaProcessValueChartIsActive));
        }

        /// <summary>
        /// True when the chart's tag names a source whose flag is off, since each term reads "tag
        /// matches implies flag set". With tag ProcessValue and the plain flag off, that term is
        /// false, so the result is true.
        /// </summary>
        protected virtual bool ChartIsNotActiveButInitialized()
        {
            return !((ProcessValueChartShouldBeActive || !ProcessValueChartIsActive) &&
                     (MinProcessValueChartShouldBeActive || !MinProcessValueChartIsActive) &&
                     (MaxProcessValueChartShouldBeActive || !MaxProcessValueChartIsActive) &&
                     (PeakPeakProcessValueChartShouldBeActive || !PeakPeakProcessValueChartIsActive) &&
                     (SampleAndHoldProcessValueChartShouldBeActive || !SampleAndHoldProcessValueChartIsActive) &&
                     (SampleAndHoldDeltaProcessValueChartShouldBeActive || !SampleAndHoldDeltaProcessValueChartIsActive));
        }

        /// <summary>
        /// Runs the whole rebuild in this order: the old chart is disposed, a new one is created
        /// and tagged, and then graphs and sliders are added. Each later step needs the chart
        /// created by InitializeDeviceDocComponents.
        /// </summary>
        protected virtual void UpdateActiveCharts()
        {
            lock (_chartInstancesLock)
            {
                DisposeDeviceDocComponents();
                InitializeDeviceDocComponents();
                AddValueOverTimeGraphsToCharts();
                AddStateOverTimeGraphsToCharts();
                AddChartSlidersToCharts();
            }
        }

        /// <summary>
        /// The overload limits are symmetric around zero; a scaled nominal value of 150 gives -150
        /// and 150.
        /// </summary>
        private void UpdateOverloadValueHandlers()
        {
            var overloadThreshold = _nominalProcessValueParameter.ScaledValue;

            _valueHandlerLowerOverload?.SetValue(-overloadThreshold);
            _valueHandlerUpperOverload?.SetValue(overloadThreshold);
        }

        private void InitializeProcessValueChartWith(ChartKeys chartKey)
        {
            // The axis starts with no unit, and UpdateUnitOnProcessValueChart sets the real unit
            // during activation.
            var axisConfig = new ChartAxisConfig(chartKey.GetDescription(), Unit.None);

            var areaTitle = new ChartTitle($"{chartKey.GetTitle()} over Time {ProcessValueChartTitleAppendix}");
            ProcessValueChart = AddDeviceDocComponent(ChartAreaFactory.CreateLineOverTimeChartAreaViewModel(areaTitle,
                axisConfig, CreateChartSettingSelector(chartKey)));
            // The chart-is-active flags and AddValueOverTimeGraphsToCharts both read this tag, so
            // it must be set before either runs.
            ProcessValueChart.Tag = chartKey;
            UpdateAxisYRangeOnProcessValueChart();
        }

        private void UpdateUnitOnProcessValueChart()
        {
            // Falls back to percentage when no unit comes back, as when the unit parameter is
            // null.
            ProcessValueChart.AxisYUnit = _processValueUnitParameter?.ActualUnit ?? Unit.Percentage;
        }

        private void UpdateAxisYRangeOnProcessValueChart(double? minRange = null, double? maxRange = null)
        {
            // If either bound is missing, both are read from the device model; a call with only
            // one bound, such as (0, null), therefore ignores the 0.
            if (minRange == null || maxRange == null)
            {
                var (initialMinRange, initialMaxRange) = DeviceModel.GetActualEvaluableMeasurementRange();
                minRange = initialMinRange;
                maxRange = initialMaxRange;
            }
            ProcessValueChart.SetAxisYRangeByCode(minRange.Value, maxRange.Value);

        }

        private void DeviceModel_EvaluableMeasuringRangeChanged(object sender,
            EvaluableMeasuringRangeChangedEventArgs e)
        {
            // Uses the range carried by the event instead of querying the device model again.
            UpdateAxisYRangeOnProcessValueChart(e.MinRange, e.MaxRange);
        }

        private void MdcSourceParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // Rebuilds for the new source first. ActivateContent then finds the tag matching,
            // skips a second rebuild and reapplies the range, overload limits, unit and
            // subscriptions.
            UpdateActiveCharts();
            ActivateContent();
        }

        private void ProcessValueUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateUnitOnProcessValueChart();
        }

        private void NominalProcessValueParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateOverloadValueHandlers();
        }
    }
}
