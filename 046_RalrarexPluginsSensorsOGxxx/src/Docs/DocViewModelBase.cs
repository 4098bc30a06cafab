/*
 * Builds the chart content shared by the OGxxx device documents: a measurement-value line chart
 * and an SSC 1 binary state chart, both created through the injected chart factory.
 * InitializeDeviceDocComponents creates the two charts and stores them in fields. The graph,
 * state-graph and slider overrides then fill those charts from the device model's signals and
 * parameters, so they rely on the charts already existing. The time controls of the two charts are
 * bound to each other. Subclasses decide only, through IsDocumentReadOnly, whether the manual
 * switch point slider can be edited.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OGxxx.Pages;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.OGxxx.Docs
{
    /// <summary>
    /// Base for the monitoring and parametrization documents, which differ here only in the
    /// read-only flag.
    /// </summary>
    public abstract class DocViewModelBase : DeviceDocBaseViewModel<OGxxxDeviceModelBase>
    {
        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// Both chart fields start as null! and are assigned only in InitializeCharts, and every
        /// Add override dereferences the measurement chart, so those overrides must run after it.
        /// </summary>
        private ILineOverTimeChartAreaViewModel _measurementValueChart = null!;
        private IBinaryLineOverTimeChartAreaViewModel _ssc1BinaryChart = null!;

        /// <summary>
        /// True makes the manual switch point slider read-only; the potentiometer slider is
        /// read-only whatever this returns.
        /// </summary>
        protected abstract bool IsDocumentReadOnly();

        protected DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        /// <summary>
        /// Only DevicePage items get this document; any other item, including null, gives false.
        /// </summary>
        public override bool IsAssociatedWithItem(Common.PluginInterfaces.IAssociableItem item)
        {
            return item is DevicePage;
        }

        protected override void InitializeDeviceDocComponents()
        {
            InitializeCharts();
        }

        /// <summary>
        /// Feeds the distance signal into the measurement chart and the SSC 1 state into the binary
        /// chart, then binds the time controls of the two charts to each other through ChartUtils.
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts()
        {
            var measurementValueOverTime = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<MeasurementValueSignal>(), 1);
            _measurementValueChart.AddGraph("Distance", measurementValueOverTime, SignalColors.OverTimeValueColor);

            var ssc1BinaryOverTime = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc1StateSignal>(), false);
            _ssc1BinaryChart?.SetGraph("SSC 1", ssc1BinaryOverTime, SignalColors.AlertColor);

            ChartUtils.BindFunctionOfTimeControlsReciprocal(_measurementValueChart as IHaveTimeControls, _ssc1BinaryChart as IHaveTimeControls,
                TimeControls.XAxisMaxRange | TimeControls.XAxisMaxRange);
        }

        /// <summary>
        /// The stability signal is drawn as a state graph on the measurement chart, not on a chart
        /// of its own.
        /// </summary>
        protected override void AddStateOverTimeGraphsToCharts()
        {
            // Maps state value 0 to Ok and state value 1 to Not ok, each with its own color.
            var stateInfos = new List<StateOverTimeGraphState>
            {
                new("Ok", SignalColors.OkColor, 0),
                new("Not ok", SignalColors.AlertColor, 1)
            };

            var stabilityStateOverTime = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<StabilityStateSignal>(), false);
            _measurementValueChart.AddStateGraph("Stability", stabilityStateOverTime, stateInfos, false);
        }

        /// <summary>
        /// Adds two switch point sliders to the measurement chart, one for each adjustment mode.
        /// The manual set point shows in Remote mode and follows IsDocumentReadOnly, while the
        /// potentiometer value shows in Local mode and is always read-only.
        /// </summary>
        protected override void AddChartSlidersToCharts()
        {
            var adjustmentModeParameter = DeviceModel.GetParameter<DeviceAdjustmentModeParameter>();

            var manualSetPointSlider = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Title = "Switch point",
                Parameter = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>(),
                IsReadOnly = IsDocumentReadOnly(),
                VisibilityCondition = new StateVisibilityCondition(adjustmentModeParameter, DeviceAdjustmentModeParameter.DeviceAdjustmentModes.Remote)
            };
            // Whether the upper or the lower band is shown follows the SSC 1 polarity parameter,
            // checked against its two states.
            _measurementValueChart.AddSlider(manualSetPointSlider)
                .BindLowerUpperBandVisibilityToParameter(DeviceModel.GetParameter<Ssc1PolarityParameter>(),
                    PolarityParameterBase.States.FallingUpperValueHighRisingLowerValueLow,
                    PolarityParameterBase.States.RisingUpperValueHighFallingLowerValueLow);

            var potentiometerSetPointSlider = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Title = "Switch point Potentiometer",
                Parameter = DeviceModel.GetParameter<Ssc1SetPoint1PotentiometerParameter>(),
                IsReadOnly = true,
                VisibilityCondition = new StateVisibilityCondition(adjustmentModeParameter, DeviceAdjustmentModeParameter.DeviceAdjustmentModes.Local)
            };

            // Here band visibility follows the logic switch parameter rather than the polarity
            // parameter, but it is checked against the same two polarity states.
            _measurementValueChart.AddSlider(potentiometerSetPointSlider)
                .BindLowerUpperBandVisibilityToParameter(DeviceModel.GetParameter<Ssc1ConfigLogicSwitchParameter>(),
                    PolarityParameterBase.States.FallingUpperValueHighRisingLowerValueLow,
                    PolarityParameterBase.States.RisingUpperValueHighFallingLowerValueLow);
        }

        /// <summary>
        /// Creates both charts and registers them as document components. The Y axis spans the
        /// device's measurement range in millimetres, taken from the device model at this point.
        /// </summary>
        private void InitializeCharts()
        {
            var measureValueChartYAxisConfig = new ChartAxisConfig("Value", Unit.Millimeter, DeviceModel.GetMeasurementRangeMin(),
                DeviceModel.GetMeasurementRangeMax());
            var measurementValueChartTitle = new ChartTitle("Measurement Value over Time");

            _measurementValueChart =
                AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(measurementValueChartTitle, measureValueChartYAxisConfig,
                    CreateChartSettingSelector(ChartKeys.MeasurementValue)));

            // Replaces automatic Y-axis ticks with a manual equidistant tick configuration.
            _measurementValueChart.ManualAxisTickConfigAxisY =
                new EquidistantAxisTickConfig(6);

            var ssc1ChartTitle = new ChartTitle("SSC 1 State over Time");
            // Each chart gets a settings selector keyed by its own ChartKeys value.
            _ssc1BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(ssc1ChartTitle, CreateChartSettingSelector(ChartKeys.Ssc1Binary)));
        }
    }
}
