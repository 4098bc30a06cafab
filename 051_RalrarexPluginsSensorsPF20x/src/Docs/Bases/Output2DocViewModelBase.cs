/*
 * Builds the charts for a device's output 2 document and keeps them in step with the device's
 * output 2 pin function. The pin function decides which charts exist. The first chart is either a
 * binary output-state chart or a stationary analog configuration chart. The second is either a
 * temperature or a flow-speed line chart. Range sliders are bound to set-point or analog
 * start/stop parameters. Activation rebuilds the charts when the set that exists no longer matches
 * the pin function, then refreshes units, ranges, axis labels and slider titles, and subscribes to
 * changes of the pin function, temperature unit and analog mode; deactivation unsubscribes. A pin
 * function change rebuilds every chart under a lock, a unit change re-scales and re-creates the
 * temperature graph, and an analog mode change relabels the analog chart's signal axis and slider
 * titles.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Flow;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Providing;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Flow;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Temperature;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PF20x.Docs.Bases
{
    /// <summary>
    /// Abstract base whose subclasses only decide, through IsMonitoringDoc, whether the range
    /// sliders can be dragged.
    /// </summary>
    public abstract class Output2DocViewModelBase : DeviceDocBaseViewModel<IPF20xDeviceModel>
    {
        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// Serialises UpdateActiveCharts so that two dispose-and-rebuild sequences cannot
        /// interleave; other code reading the chart fields does not take this lock.
        /// </summary>
        private readonly object _chartInstancesLock = new object();

        /// <summary>
        /// Each chart field is null while its chart does not exist, and the matching IsActive
        /// property tests exactly that.
        /// </summary>
        private IStationaryChartAreaViewModel _analogOutputConfigChart;
        /// <summary>
        /// Kept so that slider titles can be changed later on an analog mode change; it is assigned
        /// only in AddChartSlidersToAnalogConfigChart.
        /// </summary>
        private IChartRangeSlider _analogOutputConfigRangeSlider;
        private IBinaryLineOverTimeChartAreaViewModel _binaryOutputChart;
        private ILineOverTimeChartAreaViewModel _flowSpeedChart;
        /// <summary>
        /// The three parameter fields stay null until InitializeEssentialParameters runs, and every
        /// ShouldBeActive property dereferences the pin function field.
        /// </summary>
        private IOutput2AnalogModeParameter _output2AnalogModeParameter;
        private IOutput2PinFunctionParameter _output2PinFunctionParameter;
        private ILineOverTimeChartAreaViewModel _temperatureChart;
        private ITemperatureUnitPropertyProvidingParameter _temperatureUnitPropertyProvidingParameter;

        protected Output2DocViewModelBase(IDeviceModelManager deviceModelManager,
                                          IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.Output2;
            _chartAreaFactory = chartAreaFactory;
        }

        /// <summary>
        /// When true, every range slider built here is read-only.
        /// </summary>
        protected abstract bool IsMonitoringDoc { get; }

        private bool TemperatureChartShouldBeActive
        {
            get => _output2PinFunctionParameter.IsSwitchingTemperatureActive()
                || _output2PinFunctionParameter.IsAnalogTemperatureActive();
        }

        private bool FlowSpeedChartShouldBeActive
        {
            get => _output2PinFunctionParameter.IsSwitchingFlowActive()
                || _output2PinFunctionParameter.IsAnalogFlowActive();
        }

        /// <summary>
        /// Needed for either analog mode; the binary chart's condition below also depends on it.
        /// </summary>
        private bool AnalogConfigChartShouldBeActive
        {
            get => _output2PinFunctionParameter.IsAnalogTemperatureActive()
                || _output2PinFunctionParameter.IsAnalogFlowActive();
        }

        /// <summary>
        /// True only when the output is not analog temperature, analog flow, analog remote or
        /// switching remote. For example, switching temperature gives a binary chart plus a
        /// temperature chart, while analog or switching remote gives neither the binary nor the
        /// analog chart.
        /// </summary>
        private bool BinaryOutputChartShouldBeActive
        {
            get => !AnalogConfigChartShouldBeActive
                && !_output2PinFunctionParameter.IsAnalogRemoteActive()
                && !_output2PinFunctionParameter.IsSwitchingRemoteActive();
        }

        private bool TemperatureChartIsActive
        {
            get => _temperatureChart != null;
        }

        private bool FlowSpeedChartIsActive
        {
            get => _flowSpeedChart != null;
        }

        private bool AnalogConfigChartIsActive
        {
            get => _analogOutputConfigChart != null;
        }

        private bool BinaryOutputChartIsActive
        {
            get => _binaryOutputChart != null;
        }

        /// <summary>
        /// ActivateContent dereferences all three parameter fields without checks, so
        /// InitializeDeviceDocComponents must already have run.
        /// </summary>
        protected override void ActivateContent()
        {
            // Rebuilds only on a mismatch between the charts that should exist and the charts that
            // do, for instance after the pin function changed while the document was inactive.
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
            }

            UpdateTemperatureUnitOnCharts();
            UpdateRangesOnCharts();
            UpdateAxisYOnAnalogOutputConfigChart();
            UpdateTitlesOnAnalogOutputConfigRangeSlider();
            // Detaching before attaching keeps each handler subscribed once, however often
            // activation repeats.
            _output2PinFunctionParameter.ValueChanged -= Output2PinFunctionParameterValueChanged;
            _output2PinFunctionParameter.ValueChanged += Output2PinFunctionParameterValueChanged;
            _temperatureUnitPropertyProvidingParameter.ValueChanged -= TemperatureUnitPropertyProvidingParameter_ValueChanged;
            _temperatureUnitPropertyProvidingParameter.ValueChanged += TemperatureUnitPropertyProvidingParameter_ValueChanged;
            _output2AnalogModeParameter.ValueChanged -= Output2AnalogModeParameter_ValueChanged;
            _output2AnalogModeParameter.ValueChanged += Output2AnalogModeParameter_ValueChanged;
            base.ActivateContent();
        }

        protected override void DeactivateContent()
        {
            // All handlers are detached here; activation attaches them again.
            base.DeactivateContent();
            // The null checks let deactivation run before InitializeEssentialParameters has filled
            // the fields.
            if (_output2PinFunctionParameter != null)
            {
                _output2PinFunctionParameter.ValueChanged -= Output2PinFunctionParameterValueChanged;
            }

            if (_temperatureUnitPropertyProvidingParameter != null)
            {
                _temperatureUnitPropertyProvidingParameter.ValueChanged -= TemperatureUnitPropertyProvidingParameter_ValueChanged;
            }

            if (_output2AnalogModeParameter != null)
            {
                _output2AnalogModeParameter.ValueChanged -= Output2AnalogModeParameter_ValueChanged;
            }
        }

        protected override void InitializeDeviceDocComponents()
        {
            // Must come first, because every ShouldBeActive test reads the pin function parameter
            // loaded here.
            InitializeEssentialParameters();
            // The binary and analog configuration charts exclude each other, since
            // BinaryOutputChartShouldBeActive requires AnalogConfigChartShouldBeActive to be
            // false.
            if (BinaryOutputChartShouldBeActive)
            {
                InitializeBinaryOutputChart();
            }
            else if (AnalogConfigChartShouldBeActive)
            {
                InitializeAnalogConfigChart();
            }

            // At most one of the temperature and flow charts is created; if both tests were true,
            // temperature would win.
            if (TemperatureChartShouldBeActive)
            {
                InitializeTemperatureChart();
            }
            else if (FlowSpeedChartShouldBeActive)
            {
                InitializeFlowSpeedChart();
            }
        }

        /// <summary>
        /// The analog configuration chart is absent here because it receives its stationary graph
        /// during InitializeAnalogConfigChart.
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts()
        {
            if (BinaryOutputChartIsActive)
            {
                AddValueOverTimeGraphToBinaryOutputChart();
            }

            if (TemperatureChartIsActive)
            {
                AddValueOverTimeGraphToTemperatureChart();
            }
            else if (FlowSpeedChartIsActive)
            {
                AddValueOverTimeGraphToFlowSpeedChart();
            }
        }

        /// <summary>
        /// Only one chart gets sliders. For example, with analog temperature the temperature chart
        /// exists but IsSwitchingTemperatureActive is false, so the sliders go to the analog chart
        /// instead.
        /// </summary>
        protected override void AddChartSlidersToCharts()
        {
            if (TemperatureChartIsActive && _output2PinFunctionParameter.IsSwitchingTemperatureActive())
            {
                AddChartSlidersToTemperatureChart();
            }
            else if (FlowSpeedChartIsActive && _output2PinFunctionParameter.IsSwitchingFlowActive())
            {
                AddChartSlidersToFlowSpeedChart();
            }
            else if (AnalogConfigChartIsActive)
            {
                AddChartSlidersToAnalogConfigChart();
            }
        }

        protected override void DisposeDeviceDocComponents()
        {
            // The chart fields are cleared after the base has disposed the components, so the
            // IsActive properties then report that no chart exists.
            base.DisposeDeviceDocComponents();
            _temperatureChart = null;
            _binaryOutputChart = null;
            _flowSpeedChart = null;
            _analogOutputConfigChart = null;
        }

        /// <summary>
        /// True if any of the temperature, flow or analog charts is required but missing; otherwise
        /// true only if the binary chart is required but missing. For example, switching from flow
        /// to switching temperature leaves _temperatureChart null while it is required, so the
        /// result is true.
        /// </summary>
        private bool ChartIsActiveButNotInitialized()
        {
            return (!TemperatureChartShouldBeActive || TemperatureChartIsActive) && (!FlowSpeedChartShouldBeActive || FlowSpeedChartIsActive) && (!AnalogConfigChartShouldBeActive || AnalogConfigChartIsActive)
                ? BinaryOutputChartShouldBeActive && !BinaryOutputChartIsActive
                : true;
        }

        /// <summary>
        /// Mirror of the previous test: true if any chart exists that the current pin function no
        /// longer requires.
        /// </summary>
        private bool ChartIsNotActiveButInitialized()
        {
            return (TemperatureChartShouldBeActive || !TemperatureChartIsActive) && (FlowSpeedChartShouldBeActive || !FlowSpeedChartIsActive) && (AnalogConfigChartShouldBeActive || !AnalogConfigChartIsActive)
                ? !BinaryOutputChartShouldBeActive && BinaryOutputChartIsActive
                : true;
        }

        /// <summary>
        /// The parameters are fetched again on every initialisation, so after a rebuild the fields
        /// refer to whatever the device model returns at that time.
        /// </summary>
        private void InitializeEssentialParameters()
        {
            _output2PinFunctionParameter = DeviceModel.GetParameter<IOutput2PinFunctionParameter>();
            _temperatureUnitPropertyProvidingParameter = DeviceModel.GetParameter<ITemperatureUnitPropertyProvidingParameter>();
            _output2AnalogModeParameter = DeviceModel.GetParameter<IOutput2AnalogModeParameter>();
        }

        private void UpdateActiveCharts()
        {
            lock (_chartInstancesLock)
            {
                // Order matters: old charts are disposed, new ones are created from the current
                // pin function, and only then are graphs and sliders added to the chart fields
                // just assigned.
                DisposeDeviceDocComponents();
                InitializeDeviceDocComponents();
                AddValueOverTimeGraphsToCharts();
                AddStateOverTimeGraphsToCharts();
                AddChartSlidersToCharts();
            }
        }

        private void InitializeBinaryOutputChart()
        {
            var chartTitle = new ChartTitle("Output 2 State over Time");
            _binaryOutputChart = AddDeviceDocComponent
            (
                _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(chartTitle, CreateChartSettingSelector(ChartKeys.BinaryOutput2))
            );
        }

        private void InitializeFlowSpeedChart()
        {
            // A fixed initial flow axis from 0 to 4 l/min; unlike the temperature axis, it is not
            // re-ranged later.
            var chartAxisYConfig = new ChartAxisConfig("Flow speed", Unit.LitersPerMinute, 0, 4);
            var chartTitle = new ChartTitle("Flow Speed over Time");
            _flowSpeedChart = AddDeviceDocComponent
            (
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, chartAxisYConfig, CreateChartSettingSelector(ChartKeys.FlowSpeed))
            );
        }

        private void InitializeTemperatureChart()
        {
            // These Celsius bounds are replaced right away by the unit parameter's unit and
            // limiter range.
            var chartAxisYConfig = new ChartAxisConfig("Temperature", Unit.Celsius, -25, 150);
            var chartTitle = new ChartTitle("Temperature over Time");
            _temperatureChart = AddDeviceDocComponent
            (
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, chartAxisYConfig, CreateChartSettingSelector(ChartKeys.Temperature))
            );
            UpdateTemperatureUnitOnCharts();
            UpdateRangesOnCharts();
        }

        private void InitializeAnalogConfigChart()
        {
            var chartTitle = new ChartTitle("Analog Output Configuration");
            // The X axis carries the measured quantity, set by the start/stop parameters. Its unit
            // and range are adjusted later only in analog temperature mode.
            var chartAxisXConfig = new ChartAxisConfig(string.Empty, Unit.Celsius);
            // This Y axis choice is overwritten right after by
            // UpdateAxisYOnAnalogOutputConfigChart, which sets the analog signal scale instead.
            var chartAxisYConfig = _output2PinFunctionParameter.IsAnalogFlowActive() == true
                ? new ChartAxisConfig("Flow speed", Unit.LitersPerMinute, 0, 4)
                : new ChartAxisConfig("Temperature", Unit.Celsius, -25, 150);
            _analogOutputConfigChart = AddDeviceDocComponent
            (
                _chartAreaFactory.CreateStationaryChartAreaViewModel
                (
                    chartTitle, chartAxisYConfig, chartAxisXConfig, CreateChartSettingSelector(ChartKeys.AnalogOutputConfiguration)
                )
            );
            // The stationary line is added here, not in AddValueOverTimeGraphsToCharts, so it
            // exists as soon as the chart does.
            AddStationaryGraphToAnalogConfigChart();
            UpdateAxisYOnAnalogOutputConfigChart();
            if (_output2PinFunctionParameter.IsAnalogTemperatureActive())
            {
                UpdateTemperatureUnitOnCharts();
                UpdateRangesOnCharts();
            }
        }

        private void AddValueOverTimeGraphToBinaryOutputChart()
        {
            var dataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<IOutput2Signal>(), false);
            _binaryOutputChart.SetGraph("Output 2", dataSource, SignalColors.AlertColor);
        }

        private void AddValueOverTimeGraphToTemperatureChart()
        {
            var dataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<ITemperatureSignal>(), 1);
            _temperatureChart.AddGraph("Temperature", dataSource, SignalColors.OverTimeValueColor);
        }

        private void AddValueOverTimeGraphToFlowSpeedChart()
        {
            var dataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<IFlowSpeedSignal>(), 1);
            _flowSpeedChart.AddGraph("Flow speed", dataSource, SignalColors.OverTimeValueColor);
        }

        private void AddStationaryGraphToAnalogConfigChart()
        {
            // Draws a line between the start and stop parameter values; both getters pick the
            // temperature or flow pair by the same pin function test.
            var dataSource = new TwoXValuesStationaryDataSource(new TwoXValuesParameterSet(GetAnalogStartParameter(), GetAnalogStopParameter()));
            _analogOutputConfigChart.AddLineGraph(string.Empty, dataSource, SignalColors.StationaryValueColor);
        }

        private void AddChartSlidersToTemperatureChart()
        {
            var parameter1 = DeviceModel.GetParameter<IOutput2TemperatureSetPoint1Parameter>();
            var parameter2 = DeviceModel.GetParameter<IOutput2TemperatureSetPoint2Parameter>();
            // The lower slider edits set point 1 and the upper slider edits set point 2; the
            // sliders are read-only in monitoring documents.
            var sliderConfig = new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Vertical,
                KeepSliderInChartRange = true,
                ParameterLowerSlider = parameter1,
                ParameterUpperSlider = parameter2,
                IsLimitationByOtherSliderEnabled = false,
                IsReadOnly = IsMonitoringDoc
            };
            _temperatureChart.AddRangeSlider(sliderConfig, true);
        }

        private void AddChartSlidersToFlowSpeedChart()
        {
            var parameter1 = DeviceModel.GetParameter<IOutput2FlowSetPoint1Parameter>();
            var parameter2 = DeviceModel.GetParameter<IOutput2FlowSetPoint2Parameter>();
            var sliderConfig = new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Vertical,
                KeepSliderInChartRange = true,
                ParameterLowerSlider = parameter1,
                ParameterUpperSlider = parameter2,
                IsLimitationByOtherSliderEnabled = false,
                IsReadOnly = IsMonitoringDoc
            };
            _flowSpeedChart.AddRangeSlider(sliderConfig, true);
        }

        private void AddChartSlidersToAnalogConfigChart()
        {
            var parameter1 = GetAnalogStartParameter();
            var parameter2 = GetAnalogStopParameter();
            var sliderConfig = new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                KeepSliderInChartRange = true,
                ParameterLowerSlider = parameter1,
                ParameterUpperSlider = parameter2,
                IsReadOnly = IsMonitoringDoc,
                IsLimitationByOtherSliderEnabled = false
            };
            // The returned slider is stored so that its titles can follow later analog mode
            // changes.
            _analogOutputConfigRangeSlider = _analogOutputConfigChart.AddRangeSlider(sliderConfig, true);
            UpdateTitlesOnAnalogOutputConfigRangeSlider();
        }

        private void UpdateAxisYOnAnalogOutputConfigChart()
        {
            if (_analogOutputConfigChart == null)
            {
                return;
            }

            // The Y axis shows the analog output signal, either a 4 to 20 mA current scale or a 0
            // to 10 V voltage scale.
            if (_output2AnalogModeParameter.IsCurrentActive())
            {
                _analogOutputConfigChart.AxisYLabel = "Output current";
                _analogOutputConfigChart.AxisYUnit = Unit.Milliampere;
                _analogOutputConfigChart.SetAxisYRangeByCode(4, 20);
            }
            else if (_output2AnalogModeParameter.IsVoltageActive())
            {
                _analogOutputConfigChart.AxisYLabel = "Output voltage";
                _analogOutputConfigChart.AxisYUnit = Unit.Volt;
                _analogOutputConfigChart.SetAxisYRangeByCode(0, 10);
            }
            else
            {
                // Reached whenever an analog chart exists while the mode is neither current nor
                // voltage, which makes activation or the mode handler throw.
                throw new ArgumentOutOfRangeException("ActualDeviceState");
            }
        }

        private void UpdateTitlesOnAnalogOutputConfigRangeSlider()
        {
            if (_analogOutputConfigRangeSlider == null)
            {
                return;
            }

            // The titles name the signal end each slider maps to: the start value goes to 4 mA or
            // 0 V, and the stop value to 20 mA or 10 V.
            _analogOutputConfigRangeSlider.TitleLowerSlider = _output2AnalogModeParameter.IsCurrentActive()
                ? "Start value (4 mA)"
                : "Start value (0 V)";
            _analogOutputConfigRangeSlider.TitleUpperSlider = _output2AnalogModeParameter.IsCurrentActive()
                ? "Stop value (20 mA)"
                : "Stop value (10 V)";
        }

        private void UpdateTemperatureUnitOnCharts()
        {
            // Falls back to Celsius if the unit parameter has not been loaded.
            var unit = _temperatureUnitPropertyProvidingParameter?.Unit ?? Unit.Celsius;

            if (_temperatureChart != null)
            {
                _temperatureChart.AxisYUnit = unit;
            }

            // The analog chart's X axis is temperature only in analog temperature mode, so flow
            // mode leaves its unit untouched.
            if (_analogOutputConfigChart != null && _output2PinFunctionParameter.IsAnalogTemperatureActive())
            {
                _analogOutputConfigChart.AxisXUnit = unit;
            }
        }

        private void UpdateRangesOnCharts()
        {
            // The limiter bounds of the temperature unit parameter become the temperature axis
            // range on both charts.
            var min = _temperatureUnitPropertyProvidingParameter.Limiter.Min;
            var max = _temperatureUnitPropertyProvidingParameter.Limiter.Max;

            if (_temperatureChart != null)
            {
                // SetAxisYRangeByCode is the same call used for the fixed mA and V scales.
                _temperatureChart.SetAxisYRangeByCode(min, max);
            }

            if (_analogOutputConfigChart != null && _output2PinFunctionParameter.IsAnalogTemperatureActive())
            {
                UpdateAxisYOnAnalogOutputConfigChart();
                _analogOutputConfigChart.SetAxisXRangeByCode(min, max);
            }
        }

        private ILongParameter GetAnalogStartParameter()
        {
            // The cast gives both branches of the conditional the common type ILongParameter.
            return _output2PinFunctionParameter.IsAnalogTemperatureActive()
                ? (ILongParameter)DeviceModel.GetParameter<IOutput2TemperatureAnalogStartParameter>()
                : DeviceModel.GetParameter<IOutput2FlowAnalogStartParameter>();
        }

        private ILongParameter GetAnalogStopParameter()
        {
            return _output2PinFunctionParameter.IsAnalogTemperatureActive()
                ? (ILongParameter)DeviceModel.GetParameter<IOutput2TemperatureAnalogStopParameter>()
                : DeviceModel.GetParameter<IOutput2FlowAnalogStopParameter>();
        }

        private void ReInitializeValueOverTimeGraphOnTemperatureChart()
        {
            if (_temperatureChart == null)
            {
                return;
            }

            // Clearing and re-adding builds a fresh data source after a unit change, and the
            // refresh trigger is then restarted on the chart.
            _temperatureChart.ClearGraphs();
            AddValueOverTimeGraphToTemperatureChart();
            _temperatureChart.StartRefreshTrigger();
        }

        /// <summary>
        /// A unit change touches only axis units, ranges and the temperature graph; the set of
        /// charts stays the same.
        /// </summary>
        private void TemperatureUnitPropertyProvidingParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateTemperatureUnitOnCharts();
            UpdateRangesOnCharts();
            ReInitializeValueOverTimeGraphOnTemperatureChart();
        }

        private void Output2PinFunctionParameterValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // Rebuilds every chart for the new pin function; ChartIsActiveButNotInitialized is not
            // consulted here.
            UpdateActiveCharts();
            // Calls the base activation directly, not this class's override, so the handlers are
            // not attached again and the rebuild is not repeated.
            base.ActivateContent();
        }

        /// <summary>
        /// Only the analog chart's signal axis and slider titles depend on the analog mode; both
        /// helpers return early when that chart or slider is absent.
        /// </summary>
        private void Output2AnalogModeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateAxisYOnAnalogOutputConfigChart();
            UpdateTitlesOnAnalogOutputConfigRangeSlider();
        }
    }
}
