/*
 * Builds the pressure-over-time chart for a PP20x device doc and keeps it in step with the
 * device's pressure range parameter. InitializeDeviceDocComponents fetches that parameter,
 * subscribes to its value changes and only then creates the chart, whose initial Y range comes
 * from the parameter's limiter. AddValueOverTimeGraphsToCharts feeds the measurement signal into
 * the chart, passing each sample through the limiter mapping. A range change resets the Y axis
 * unit and range, and DisposeDeviceDocComponents unsubscribes and drops the chart.
 */
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.PP20x.Parameters;
using Ralrarex.Plugins.Sensors.PP20x.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PP20x.Docs.Bases
{
    public abstract class FlexChartDocViewModelBase : ChartDocBaseViewModel<PP20xDeviceModelBase>
    {
        /// <summary>
        /// Null until InitializeMeasurementChart runs and again after disposal; the graph and
        /// range-change code return early while it is null.
        /// </summary>
        private ILineOverTimeChartAreaViewModel _pressureValueChart;
        private PressureRangeParameter _valueRangeParam;

        public string _pressureChartShortText = "Pressure";
        public string _pressureChartText = "Pressure Value over Time";

        protected FlexChartDocViewModelBase(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory
        )
            : base(deviceModelManager, chartAreaFactory, null) { }

        protected override void DisposeDeviceDocComponents()
        {
            // Removes the handler registered in InitializeDeviceDocComponents, the counterpart of
            // that subscription.
            _valueRangeParam.UnsubscribeValueChanged(ValueRangeParam_ValueChanged);
            _pressureValueChart = null;
            base.DisposeDeviceDocComponents();
        }

        protected override void InitializeDeviceDocComponents()
        {
            // The parameter must be fetched before InitializeMeasurementChart, which reads its
            // limiter to compute the initial Y range.
            _valueRangeParam = DeviceModel.GetParameter<PressureRangeParameter>();
            _valueRangeParam.SubscribeValueChanged(ValueRangeParam_ValueChanged);

            InitializeMeasurementChart();
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            if (_pressureValueChart == null)
                return;

            // Each sample goes through MapInternalValueToDisplay before it is drawn, so the graph
            // shows values in the limiter's range.
            var pressureDataSource = new NumericSignalOverTimeWithInterpreterDataSource(
                DeviceModel.GetSignal<MeasurementValueSignal>(),
                MapInternalValueToDisplay
            );

            _pressureValueChart.AddGraph(
                _pressureChartText,
                pressureDataSource,
                SignalColors.OverTimeValueColor
            );
        }

        protected void InitializeMeasurementChart()
        {
            // The initial range follows the limiter range, as on a range change, for example a
            // limiter of 0 to 10 gives -0.1 to 11.
            var yMin = (float)(_valueRangeParam.ProvidedUiParameter.Min - 0.1);
            // The minimum is shifted by a fixed 0.1 while the maximum is scaled by 1.1, so a
            // limiter of 5 to 20 gives 4.9 to 22.
            var yMax = (float)(_valueRangeParam.ProvidedUiParameter.Max * 1.1);

            // A 0 to 0 range would collapse the axis, so a fixed fallback range keeps it from
            // collapsing.
            if (yMin == 0f && yMax == 0f)
            {
                yMax = 0.275f;
                yMin = -0.1f;
            }

            var chartDefinition = new ChartDefinition
            {
                ChartTitle = _pressureChartText,
                ChartYAxisTitle = _pressureChartShortText,
                ChartIdentifier = ChartKeys.Pressure,
                Unit = Unit.Bar,
                YMinRange = yMin,
                YMaxRange = yMax
            };

            // The chart is registered as a device doc component, and the returned view model is
            // kept for adding graphs and for later range updates.
            _pressureValueChart = AddDeviceDocComponent(
                CreateLineOverTimeChartAreaViewModel(chartDefinition)
            );
        }

        /// <summary>
        /// Reads ProvidedUiParameter on every call, so samples mapped after a range change use the
        /// new limiter.
        /// </summary>
        private double MapInternalValueToDisplay(double input)
        {
            return Pp20InterpreterFunctions.MapValueToUiLimiterRange(
                _valueRangeParam.ProvidedUiParameter,
                input
            );
        }

        private void ValueRangeParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            if (_pressureValueChart == null)
                return;

            _pressureValueChart.AxisYUnit = _valueRangeParam.Unit;

            NumericLimiter valueRange = _valueRangeParam.ProvidedUiParameter;

            // Uses the same margins as the initial range, so a limiter of 0 to 4 gives -0.1 to
            // 4.4.
            _pressureValueChart.SetAxisYRangeByCode(
                valueRange.Min - 0.1,
                valueRange.Max * 1.1
            );
        }
    }
}
