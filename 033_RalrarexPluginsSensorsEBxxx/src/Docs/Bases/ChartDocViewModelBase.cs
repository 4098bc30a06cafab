/*
 * Builds chart-based device documents for subclasses. A subclass first calls the Add*Chart
 * methods, which create the position, speed and SSC state charts through the chart factory and
 * store them in fields. It then calls the Create*DataSource methods, which attach device signals
 * to those stored charts and do nothing for a chart that was never added. The speed unit
 * parameter, fetched in InitializeDeviceDocComponents, sets the speed chart's Y unit and range.
 * While the content is active, each change of that parameter rescales and clears the chart.
 * Optional sliders bind the SSC1 set points to the speed chart.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases
{
    public abstract class ChartDocViewModelBase : DeviceDocBaseViewModel<EBxxxDeviceModelBase>
    {
        private readonly IChartAreaFactory _chartAreaFactory;
        private ILineOverTimeChartAreaViewModel _positionValueChart;
        private ILineOverTimeChartAreaViewModel _speedValueChart;
        private IBinaryLineOverTimeChartAreaViewModel _ssc1BinaryChart;
        private IBinaryLineOverTimeChartAreaViewModel _ssc2BinaryChart;
        private IBinaryLineOverTimeChartAreaViewModel _ssc3BinaryChart;
        private ISpeedUnitParameter _speedUnitParameter;
        /// <summary>
        /// When true, the speed sliders are created read-only.
        /// </summary>
        protected bool IsMonitoringDoc = false;

        protected ChartDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            this._chartAreaFactory = chartAreaFactory;
        }

        /// <summary>
        /// Subclasses can override this to change whether the position chart starts with Y
        /// auto-scaling; AddPositionValueOverTimeChart applies it.
        /// </summary>
        protected virtual bool PositionChartAutoScaleAsDefault => true;

        /// <summary>
        /// Becomes true only after AddSpeedValueOverTimeChart has stored the chart; it gates unit
        /// updates and slider creation.
        /// </summary>
        protected bool IsSpeedValueChartActive => _speedValueChart != null;

        /// <summary>
        /// Has an effect only when a speed chart exists, as AddChartSlidersToCharts checks both.
        /// </summary>
        public bool WithSpeedValueSliders { get; set; }

        /// <summary>
        /// Metres per minute gives a range of -200000 to 200000; every other unit gives -6000 to
        /// 6000. For example, switching to MetresPerMinute widens the range, and ResetData drops
        /// the points recorded in the old unit.
        /// </summary>
        protected void UpdateUnitAndRangeOnSpeedChart()
        {
            if (!IsSpeedValueChartActive)
            {
                return;
            }

            // Returns at once if no speed chart was added, so _speedUnitParameter is only read
            // when a chart exists.
            Unit unit = _speedUnitParameter.Unit;
            float myMinValue = unit == Unit.MetresPerMinute ? -200000 : -6000;
            float myMaxValue = unit == Unit.MetresPerMinute ? 200000 : 6000;

            _speedValueChart.AxisYUnit = unit;
            _speedValueChart.SetAxisYRangeByCode(myMinValue, myMaxValue);
            _speedValueChart.ResetData();
        }

        protected override void ActivateContent()
        {
            base.ActivateContent();

            // Before InitializeDeviceDocComponents has fetched the parameter, no handler is
            // attached and the chart is left as it is.
            if (_speedUnitParameter == null)
            {
                return;
            }

            _speedUnitParameter.ValueChanged += SpeedUnitParameter_ValueChanged;
            // Brings the chart in line with the current unit, which may have changed while the
            // content was inactive.
            UpdateUnitAndRangeOnSpeedChart();
        }

        protected override void DeactivateContent()
        {
            base.DeactivateContent();
            // Removes the handler attached in ActivateContent, so unit changes stop rescaling the
            // chart while the content is inactive.
            _speedUnitParameter.UnsubscribeValueChanged(SpeedUnitParameter_ValueChanged);
        }

        protected ILineOverTimeChartAreaViewModel AddPositionValueOverTimeChart(string title)
        {
            // The Y axis is in millimetres, bounded by the device model's chart limits.
            var chartAxisConfig = new ChartAxisConfig("Position", Unit.Millimeter, EBxxxDeviceModelBase.MinPositionForChart, EBxxxDeviceModelBase.MaxPositionForChart);
            // Storing the chart lets CreatePositionValueDataSource attach its graph later; the
            // setting selector is keyed by ChartKeys.Position.
            _positionValueChart = AddDeviceDocComponent(_chartAreaFactory
                .CreateLineOverTimeChartAreaViewModel(new ChartTitle(title), chartAxisConfig,
                    CreateChartSettingSelector(ChartKeys.Position)));

            _positionValueChart.AutoScaleYIsActive = PositionChartAutoScaleAsDefault;

            return _positionValueChart;
        }

        protected ILineOverTimeChartAreaViewModel AddSpeedValueOverTimeChart(string title)
        {
            // Uses the same range rule as UpdateUnitAndRangeOnSpeedChart and needs
            // _speedUnitParameter to be set first by InitializeDeviceDocComponents.
            Unit unit = _speedUnitParameter.Unit;
            float myMinValue = unit == Unit.MetresPerMinute ? -200000 : -6000;
            float myMaxValue = unit == Unit.MetresPerMinute ? 200000 : 6000;
            ChartAxisConfig chartAxisConfig =
                new ChartAxisConfig("Speed", unit, myMinValue, myMaxValue);
            _speedValueChart = AddDeviceDocComponent(_chartAreaFactory
                .CreateLineOverTimeChartAreaViewModel(new ChartTitle(title), chartAxisConfig,
                    CreateChartSettingSelector(ChartKeys.Speed)));

            _speedValueChart.AutoScaleYIsActive = true;

            return _speedValueChart;
        }

        protected IBinaryLineOverTimeChartAreaViewModel AddSsc1BinarySignalChart(string title)
        {
            ChartTitle chartTitle = new ChartTitle(title);

            // Each SSC chart gets its own setting key, and CreateSsc1SignalDataSource later fills
            // the stored chart.
            _ssc1BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(chartTitle, CreateChartSettingSelector(ChartKeys.Ssc1Binary)));

            return _ssc1BinaryChart;
        }

        protected IBinaryLineOverTimeChartAreaViewModel AddSsc2BinarySignalChart(string title)
        {
            ChartTitle chartTitle = new ChartTitle(title);

            _ssc2BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(chartTitle, CreateChartSettingSelector(ChartKeys.Ssc2Binary)));

            return _ssc2BinaryChart;
        }

        protected IBinaryLineOverTimeChartAreaViewModel AddSsc3BinarySignalChart(string title)
        {
            ChartTitle chartTitle = new ChartTitle(title);

            _ssc3BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(chartTitle, CreateChartSettingSelector(ChartKeys.Ssc3Binary)));

            return _ssc3BinaryChart;
        }

        protected void CreatePositionValueDataSource()
        {
            var numericSignalOverTimeDataSource = new NumericSignalOverTimeDataSource(
                DeviceModel.GetSignal<PositionValueSignal>(),
                1);

            // If AddPositionValueOverTimeChart was not called, the null-conditional skips adding
            // the graph.
            _positionValueChart?.AddGraph("Position", numericSignalOverTimeDataSource,
                SignalColors.OverTimeValueColor);
        }

        protected void CreateSpeedValueDataSource()
        {
            var numericSignalOverTimeDataSource = new NumericSignalOverTimeDataSource(
                DeviceModel.GetSignal<SpeedValueSignal>(),
                1);

            // No graph is added unless AddSpeedValueOverTimeChart ran first.
            _speedValueChart?.AddGraph("Speed", numericSignalOverTimeDataSource,
                SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// Links pause state and X-axis maximum range in both directions between the two charts;
        /// does nothing if either is null.
        /// </summary>
        protected void BindFunctionsOfTime(IHaveTimeControls chart1, IHaveTimeControls chart2)
        {
            if (chart1 != null && chart2 != null)
            {
                ChartUtils.BindFunctionOfTimeControlsReciprocal(chart1, chart2,
                    TimeControls.IsPaused |
                    TimeControls.XAxisMaxRange);
            }
        }

        protected void CreateSsc1SignalDataSource()
        {
            var dataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc1StateSignal>(), false);
            // Binary charts take their single graph through SetGraph; the call is skipped if the
            // chart was never added.
            _ssc1BinaryChart?.SetGraph("SSC 1", dataSource, SignalColors.AlertColor);
        }

        protected void CreateSsc2SignalDataSource()
        {
            var dataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc2StateSignal>(), false);
            _ssc2BinaryChart?.SetGraph("SSC 2", dataSource, SignalColors.AlertColor);
        }

        protected void CreateSsc3SignalDataSource()
        {
            var dataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc3StateSignal>(), false);
            _ssc3BinaryChart?.SetGraph("SSC 3", dataSource, SignalColors.AlertColor);
        }

        protected override void InitializeDeviceDocComponents()
        {
            // Only fetches the speed unit parameter here; subclasses add the charts themselves.
            InitializeEssentialParameters();
        }

        protected override void AddChartSlidersToCharts()
        {
            if (IsSpeedValueChartActive && WithSpeedValueSliders)
            {
                CreateSpeedValueChartSliders();
            }
        }

        private void SpeedUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateUnitAndRangeOnSpeedChart();
        }

        private void InitializeEssentialParameters()
        {
            _speedUnitParameter = DeviceModel.GetParameter<SpeedUnitParameter>();
        }

        /// <summary>
        /// SetPoint2 is the lower slider and SetPoint1 the upper one. The range slider shows in
        /// two-point switch mode, and a single slider on SetPoint1 shows in single-point mode, so
        /// exactly one of them is visible for either mode.
        /// </summary>
        private void CreateSpeedValueChartSliders()
        {
            ILongParameter ssc1MinParam = DeviceModel.GetParameter<Ssc1SetPoint2Parameter>();
            ILongParameter ssc1MaxParam = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();

            // The two-point condition is built from a list of allowed states, while the
            // single-point one below passes its state directly.
            var typs = new List<Enum> { SscSwitchModeParameterBase.States.TwoPoint };
            var ssc1SwitchModeParam =
                DeviceModel.GetParameter<Ssc1SwitchModeParameter>();
            var ssc1FieldRangeVisibilityCondition =
                new StateVisibilityCondition(ssc1SwitchModeParam, typs);

            var ssc1SinglePointVisibilityCondition =
                new StateVisibilityCondition(ssc1SwitchModeParam,
                    SscSwitchModeParameterBase.States.SinglePoint);

            // Limitation by the other slider is enabled so each slider is bounded by the other
            // one.
            var chartRangeSliderConfig = new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                TitleLowerSlider = ssc1MinParam.Title,
                TitleUpperSlider = ssc1MaxParam.Title,
                ParameterLowerSlider = ssc1MinParam,
                ParameterUpperSlider = ssc1MaxParam,
                VisibilityCondition = ssc1FieldRangeVisibilityCondition,
                IsLimitationByOtherSliderEnabled = true,

                IsReadOnly = IsMonitoringDoc,
                IsBackgroundInsideFilled = true
            };

            // The inner and outer band visibility switches with the SSC1 polarity parameter
            // between the Ewb and Ow states.
            _speedValueChart.AddRangeSlider(chartRangeSliderConfig, true)
                .BindInnerOuterBandVisibilityToParameter(DeviceModel.GetParameter<Ssc1PolarityParameter>(),
                    PolarityParameterBase.States.Ewb, PolarityParameterBase.States.Ow);

            var chartSliderConfig = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Title = ssc1MaxParam.Title,
                Parameter = ssc1MaxParam,
                VisibilityCondition = ssc1SinglePointVisibilityCondition,

                IsReadOnly = IsMonitoringDoc,
                IsBackgroundLowerFilled = true
            };

            // The single-point slider's lower and upper band visibility follows the same polarity
            // states as the range slider.
            _speedValueChart.AddSlider(chartSliderConfig)
                .BindLowerUpperBandVisibilityToParameter(DeviceModel.GetParameter<Ssc1PolarityParameter>(),
                    PolarityParameterBase.States.Ewb, PolarityParameterBase.States.Ow);
        }
    }
}
