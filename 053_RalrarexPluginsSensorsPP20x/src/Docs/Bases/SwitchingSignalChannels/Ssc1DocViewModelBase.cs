/*
 * Builds the document for switching signal channel 1, with a binary chart of the channel state
 * over time and a pressure-over-time chart carrying a two-slider set-point range.
 * InitializeDeviceDocComponents first fetches the MDC source, MDC min/max range and pressure
 * descriptor parameters, then creates both charts. ActivateContent reads those parameters and
 * subscribes to their changes, so initialization must come first. Each change rebuilds the
 * pressure chart's graph, sliders or Y range, with values scaled by the descriptor's scale factor.
 * When process temperature is the active MDC source, the pressure chart gets no graph and no
 * sliders.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Pressure;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;

using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PP20x.Docs.Bases.SwitchingSignalChannels
{
    /// <summary>
    /// Derived classes decide IsMonitoringDoc and may extend InitializeEssentialParameters, which
    /// must still assign all four parameter fields, since every update method dereferences them.
    /// </summary>
    public abstract class Ssc1DocViewModelBase : DeviceDocBaseViewModel<PP20xDeviceModelBase>
    {
        private readonly IChartAreaFactory _chartAreaFactory;
        private IMdcMaxRangeParameter _mdcMaxRangeParameter;
        private IMdcMinRangeParameter _mdcMinRangeParameter;
        private IMdcSourceParameter _mdcSourceParameter;
        private IProcessValuePressureDescriptorParameter _pressureDescriptorParameter;
        /// <summary>
        /// Read each time the sliders are rebuilt; when true the set-point sliders are read-only.
        /// </summary>
        protected bool IsMonitoringDoc;

        /// <summary>
        /// Both charts are assigned in InitializeDeviceDocComponents and cleared again in
        /// DisposeDeviceDocComponents.
        /// </summary>
        protected ILineOverTimeChartAreaViewModel PressureChart;
        protected IBinaryLineOverTimeChartAreaViewModel SscBinaryChart;

        protected Ssc1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
            DisplayName = DocTitles.Ssc1;
        }

        public override int SortingIndex => 0;

        protected override void DisposeDeviceDocComponents()
        {
            base.DisposeDeviceDocComponents();
            PressureChart = null;
            SscBinaryChart = null;
        }

        /// <summary>
        /// The handlers are detached in DeactivateContent, so the chart is refreshed here first to
        /// pick up any parameter change made while the document was inactive.
        /// </summary>
        protected override void ActivateContent()
        {
            UpdateChartForChangedDataSource();

            UpdateAxisYRangeOnPressureChart();

            // Removing before adding keeps exactly one subscription per handler even if activation
            // runs twice without a deactivation in between.
            _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
            _mdcSourceParameter.ValueChanged += MdcSourceParameter_ValueChanged;
            _pressureDescriptorParameter.ValueChanged -= PressureDescriptorParameter_ValueChanged;
            _pressureDescriptorParameter.ValueChanged += PressureDescriptorParameter_ValueChanged;
            _mdcMinRangeParameter.ValueChanged -= MdcRangeParameter_ValueChanged;
            _mdcMinRangeParameter.ValueChanged += MdcRangeParameter_ValueChanged;
            _mdcMaxRangeParameter.ValueChanged -= MdcRangeParameter_ValueChanged;
            _mdcMaxRangeParameter.ValueChanged += MdcRangeParameter_ValueChanged;

            base.ActivateContent();
        }

        /// <summary>
        /// The null checks let deactivation run even when InitializeEssentialParameters never
        /// assigned the fields.
        /// </summary>
        protected override void DeactivateContent()
        {
            base.DeactivateContent();

            if (_mdcSourceParameter != null)
            {
                _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
            }

            if (_pressureDescriptorParameter != null)
            {
                _pressureDescriptorParameter.ValueChanged -= PressureDescriptorParameter_ValueChanged;
            }

            if (_mdcMinRangeParameter != null)
            {
                _mdcMinRangeParameter.ValueChanged -= MdcRangeParameter_ValueChanged;
            }

            if (_mdcMaxRangeParameter != null)
            {
                _mdcMaxRangeParameter.ValueChanged -= MdcRangeParameter_ValueChanged;
            }
        }

        protected override void InitializeDeviceDocComponents()
        {
            InitializeEssentialParameters();

            SscBinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle("SSC 1 State over Time"), CreateChartSettingSelector(ChartKeys.Ssc1Binary)));

            PressureChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                new ChartTitle("Pressure over Time as Input of SSC 1"),
                new ChartAxisConfig("Pressure", Common.Utils.Unit.Kilopascal),
                CreateChartSettingSelector(ChartKeys.Pressure)));

            // The tag records which MDC source state this chart belongs to.
            PressureChart.Tag = MdcSourceParameter.States.Pressure;

            // Sets the Y range once at creation, before the range parameters have any subscribed
            // handlers.
            UpdateAxisYRangeOnPressureChart();

            // Links the time controls of the state chart and the pressure chart, passing
            // TimeControls.All, so both charts share the same time handling.
            SscBinaryChart.BindFunctionOfTimeControlsReciprocal(PressureChart, TimeControls.All);
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            UpdateLineGraphOnPressureChart();

            // The state chart's graph is set once here and, unlike the pressure graph, is not
            // rebuilt on parameter changes.
            SscBinaryChart.SetGraph(string.Empty, new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<ISsc1StateSignal>(), false), SignalColors.AlertColor);
        }

        protected override void AddChartSlidersToCharts()
        {
            UpdateChartSlidersOnPressureChart();
        }

        protected virtual void InitializeEssentialParameters()
        {
            _mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
            _mdcMinRangeParameter = DeviceModel.GetParameter<IMdcMinRangeParameter>();
            _mdcMaxRangeParameter = DeviceModel.GetParameter<IMdcMaxRangeParameter>();
            _pressureDescriptorParameter = DeviceModel.GetParameter<IProcessValuePressureDescriptorParameter>();
        }

        private void UpdateChartForChangedDataSource()
        {
            UpdateLineGraphOnPressureChart();
            UpdateChartSlidersOnPressureChart();

            PressureChart.IsDataSourceActive = _mdcSourceParameter.IsPressureActive();
            PressureChart.InActiveDataSourceInfoText = $"Pressure must be set as MDC source in the {DocTitles.DataAcquisition} tab";
        }

        /// <summary>
        /// Clears both slider kinds before adding, so repeated calls replace the range slider
        /// instead of stacking copies.
        /// </summary>
        private void UpdateChartSlidersOnPressureChart()
        {
            PressureChart.ClearSliders();
            PressureChart.ClearRangeSliders();

            if (_mdcSourceParameter.IsProcessTemperatureActive())
            {
                return;
            }

            // Set point 1 is the upper slider and set point 2 the lower one; with limitation by
            // the other slider disabled, the two may be dragged past each other.
            var config = new ChartRangeSliderConfig { Orientation = SliderOrientation.Vertical, 
                                                      TitleLowerSlider = "Switch point 2",
                                                      TitleUpperSlider = "Switch point 1",
                                                      ParameterLowerSlider = DeviceModel.GetParameter<ISsc1SetPoint2Parameter>(),
                                                      ParameterUpperSlider = DeviceModel.GetParameter<ISsc1SetPoint1Parameter>(),
                                                      IsLimitationByOtherSliderEnabled = false,
                                                      IsReadOnly = IsMonitoringDoc };

            PressureChart.AddRangeSlider(config, true);
        }

        /// <summary>
        /// Rebuilds the single pressure graph from the measurement signal, scaled by the same
        /// factor as the Y axis so the line and the axis range agree.
        /// </summary>
        private void UpdateLineGraphOnPressureChart()
        {
            PressureChart.ClearGraphs();

            if (_mdcSourceParameter.IsProcessTemperatureActive())
            {
                return;
            }

            var signalDataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<IMeasurementValueSignal>(),
                GetActualScaleFactor());

            PressureChart.AddGraph(string.Empty, signalDataSource, SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// Converts the raw MDC range into displayed units, for example min 0, max 1000 and scale
        /// factor 0.1 give an axis from 0 to 100. It runs regardless of the MDC source, so the
        /// range is set even while the chart is inactive.
        /// </summary>
        private void UpdateAxisYRangeOnPressureChart()
        {
            var minValue = _mdcMinRangeParameter.Value;
            var maxValue = _mdcMaxRangeParameter.Value;

            var scaleFactor = GetActualScaleFactor();

            var axisMin = minValue * scaleFactor;
            var axisMax = maxValue * scaleFactor;

            PressureChart.SetAxisYRangeByCode(axisMin, axisMax);
        }

        /// <summary>
        /// The cast throws InvalidCastException if the descriptor's actual device state is not a
        /// DeviceStateWithUnitAndScaleExponent.
        /// </summary>
        private float GetActualScaleFactor()
        {
            return ((DeviceStateWithUnitAndScaleExponent)_pressureDescriptorParameter.ActualDeviceState).ScaleFactor;
        }

        /// <summary>
        /// A new source changes whether pressure or process temperature is shown, so the graph,
        /// sliders and active flag are refreshed; the Y range is left as it is.
        /// </summary>
        private void MdcSourceParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateChartForChangedDataSource();
        }

        /// <summary>
        /// A new descriptor can change the scale factor, so the sliders, the graph and the axis
        /// range are all rebuilt to match it.
        /// </summary>
        private void PressureDescriptorParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateChartSlidersOnPressureChart();
            UpdateLineGraphOnPressureChart();
            UpdateAxisYRangeOnPressureChart();
        }

        /// <summary>
        /// Min and max share this handler, since either one changing only moves the Y axis bounds.
        /// </summary>
        private void MdcRangeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateAxisYRangeOnPressureChart();
        }
    }
}
