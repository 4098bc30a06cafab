/*
 * Builds the shared measurement-value-over-time chart for this plugin's chart documents. A derived
 * document calls InitializeMeasurementValueChart from its own initialization; that call subscribes
 * to the device's measurement unit parameter, computes a Y range from the min/max range
 * parameters, and creates and registers the chart. AddValueOverTimeGraphsToCharts then plots the
 * measurement value signal into that chart, but only if it was created. DisposeDeviceDocComponents
 * removes the unit subscription before the base disposal runs.
 */
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using System;

namespace Ralrarex.Plugins.Sensors.Pxxx.Docs.Bases
{
    public abstract class ChartDocViewModelBase : ChartDocBaseViewModel<PxxxDeviceModelBase>
    {
        /// <summary>
        /// Y-axis bounds used when a scaled limit comes out as exactly zero, which happens only
        /// when the device parameter value itself is zero.
        /// </summary>
        private const float LowerLimitFallbackValue = -1f;
        private const float UpperLimitFallbackValue = 60f;

        /// <summary>
        /// Keeps the unit parameter that was subscribed to, so DisposeDeviceDocComponents can
        /// detach the same handler; it stays null if the chart was never initialized.
        /// </summary>
        private IDeviceParameter _measurementParameter;

        /// <summary>
        /// Stays null until InitializeMeasurementValueChart runs; AddValueOverTimeGraphsToCharts
        /// checks for this.
        /// </summary>
        protected ILineOverTimeChartAreaViewModel _measurementValueChart;

        protected ILogger _logger = Logger<ChartDocViewModelBase>.Create();

        protected ChartDocViewModelBase(IDeviceModelManager deviceModelManager,
                                        IChartAreaFactory chartAreaFactory,
                                        IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
        }

        /// <summary>
        /// Public flag that the monitoring documents set to true in their constructors.
        /// </summary>
        public bool IsMonitoring { get; set; }

        protected void InitializeMeasurementValueChart(Enum chartKey)
        {
            // The unit subscription is set up before the chart is created.
            InitializeUnitParameter();

            var upperLimitParameter = DeviceModel.GetParameter<MdcMaxRangeFloatParameter>();
            var lowerLimitParameter = DeviceModel.GetParameter<MdcMinRangeFloatParameter>();

            // Adds 10% above the max and takes 10% off the min to leave margin around the limits,
            // for example max 50 and min 10 give a range of 55 to 9.
            float yMaxRange = upperLimitParameter.Value * 1.1f;
            float yMinRange = lowerLimitParameter.Value * 0.9f;

            // Float comparison with zero holds only when the parameter value is exactly 0, since 0
            // times any factor stays 0.
            if (yMaxRange == 0) // fallback when nothing is set
            {
                yMaxRange = UpperLimitFallbackValue;
            }
            if (yMinRange == 0) // fallback when nothing is set
            {
                yMinRange = LowerLimitFallbackValue;
            }

            ChartDefinition measurementChartDefinition = new ChartDefinition
            {
                ChartTitle = ChartTitles.MeasurementValueOverTime,
                ChartYAxisTitle = DeviceModel.MeasurementName,
                ChartIdentifier = chartKey,
                Unit = DeviceModel.MeasurementUnit,
                YMinRange = yMinRange,
                YMaxRange = yMaxRange,
            };

            _measurementValueChart = AddDeviceDocComponent(CreateLineOverTimeChartAreaViewModel(measurementChartDefinition));

            // Only documents outside the Ssc and Display bases get auto-scaling; for those two,
            // the computed YMinRange and YMaxRange remain in effect.
            if (this is not SscDocViewModelBase && this is not DisplayDocViewModelBase)
            {
                // measurement value chart is auto-scaled:
                _measurementValueChart.AutoScaleYIsActive = true;
            }
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            // Documents that never called InitializeMeasurementValueChart have no chart, so no
            // graph is added.
            if (_measurementValueChart == null)
            {
                return;
            }

            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            // Wraps the device's measurement value signal as a time series and plots it under the
            // same title used for the chart.
            var measurementValueOverTimeData = new NumericSignalOverTimeDataSource(measurementValueSignal);
            _measurementValueChart.AddGraph(ChartTitles.MeasurementValueOverTime, measurementValueOverTimeData, SignalColors.OverTimeValueColor);
        }

        protected override void DisposeDeviceDocComponents()
        {
            // Null when the chart was never initialized, so there is nothing to unsubscribe.
            if (_measurementParameter != null)
            {
                _measurementParameter.ValueChanged -= MeasurementParameterOnValueChanged;
            }

            base.DisposeDeviceDocComponents();
        }

        private void InitializeUnitParameter()
        {
            _measurementParameter = DeviceModel.MeasurementUnitParameter;
            _measurementParameter.ValueChanged += MeasurementParameterOnValueChanged;
        }

        /// <summary>
        /// Refreshes only the Y-axis unit label from the device model when the unit parameter
        /// changes; the Y range is not recomputed.
        /// </summary>
        private void MeasurementParameterOnValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            _measurementValueChart.AxisYUnit = DeviceModel.MeasurementUnit;
        }
    }
}
