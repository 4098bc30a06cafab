/*
 * Builds the chart view models shared by the Minetro monitoring and parametrization docs: up to
 * six over-time charts, the graphs that feed them from device signals and parameters, and sliders
 * that edit set points and the quality bit threshold. InitializeDeviceDocComponents creates the
 * charts and links their time controls. AddValueOverTimeGraphsToCharts and AddChartSlidersToCharts
 * then fill those charts, and both assume the charts already exist. The distance, relative signal
 * and relative signal strength charts are optional: each is created only when the device model has
 * the matching signal or parameter, so their fields can stay null. IsMonitoringDoc decides whether
 * the sliders are read-only.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Minetro.Pages;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Plugins.Sensors.Minetro.Docs
{
    /// <summary>
    /// Keys for the per-chart settings selector; each chart-creating method passes exactly one of
    /// these to CreateChartSettingSelector.
    /// </summary>
    public enum ChartKeys
    {
        RelativeSignalStrength,
        RelativeSignalParameter,
        Distance,
        QualityValue,
        BinaryOutBit,
        QualityBit
    }

    public abstract class ChartDocViewModelBase : DeviceDocBaseViewModel<MinetroDeviceModelBase>
    {
        /// <summary>
        /// Factory for every chart view model, supplied through the derived doc's constructor.
        /// </summary>
        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// These chart fields are assigned only in InitializeDeviceDocComponents. The three
        /// optional line charts stay null when the device lacks their signal or parameter, while
        /// the binary output, quality bit and quality value charts are always created there.
        /// </summary>
        private IBinaryLineOverTimeChartAreaViewModel _binaryOutputChart;
        private ILineOverTimeChartAreaViewModel _distanceOverTimeLiveChart;
        private IBinaryLineOverTimeChartAreaViewModel _qualityBitChart;
        private ILineOverTimeChartAreaViewModel _qualityOverTimeLiveChart;
        private ILineOverTimeChartAreaViewModel _relativeSignalOverTimeLiveChart;
        private ILineOverTimeChartAreaViewModel _relativeSignalStrengthOverTimeChart;

        /// <summary>
        /// Set by the derived constructors and read as each slider config is built, so it must hold
        /// its final value before AddChartSlidersToCharts runs.
        /// </summary>
        protected bool IsMonitoringDoc;

        protected ChartDocViewModelBase(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory
        )
            : base(
                deviceModelManager
            )
        {
            _chartAreaFactory = chartAreaFactory;
        }

        /// <summary>
        /// Only device pages are associated with these docs.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is DevicePage;
        }

        /// <summary>
        /// An optional chart gets a graph only when both the chart exists and the device has the
        /// source. The quality value chart and both binary charts are used without null checks, so
        /// InitializeDeviceDocComponents must have run first.
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts()
        {
            if (_distanceOverTimeLiveChart != null && DeviceModel.HasSignal<DistanceSignal>())
            {
                var distanceOverTimeDataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<DistanceSignal>());
                _distanceOverTimeLiveChart.AddGraph("Distance", distanceOverTimeDataSource, SignalColors.OverTimeValueColor);
            }

            if (_relativeSignalOverTimeLiveChart != null && DeviceModel.HasParameter<RelativeSignalParameter>())
            {
                var relativeSignalOverTimeDataSource = new NumericOverTimeParameterDataSource(DeviceModel.GetParameter<RelativeSignalParameter>());
                _relativeSignalOverTimeLiveChart.AddGraph("Relative signal", relativeSignalOverTimeDataSource, SignalColors.OverTimeValueColor);
            }

            if (_relativeSignalStrengthOverTimeChart != null &&
                DeviceModel.HasParameter<RelativeSignalStrengthParameter>())
            {
                var relativeSignalStrengthOverTimeDataSource = new NumericOverTimeParameterDataSource(DeviceModel.GetParameter<RelativeSignalStrengthParameter>());
                _relativeSignalStrengthOverTimeChart.AddGraph("Relative signal strength", relativeSignalStrengthOverTimeDataSource, SignalColors.OverTimeValueColor);
            }

            // Unconditional, so the device model has to expose QualityValueLongParameter; it is
            // plotted on the quality chart whose axis spans 1 to 65535.
            var qualityValueLongOverTimeDataSource = new NumericOverTimeParameterDataSource(DeviceModel.GetParameter<QualityValueLongParameter>());
            _qualityOverTimeLiveChart.AddGraph("Quality value", qualityValueLongOverTimeDataSource, SignalColors.OverTimeValueColor);

            var binaryOutputOverTimeDataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<BinaryOutStateSignal>(), invertSignal: false);
            // Binary charts take their graph through SetGraph rather than AddGraph; invertSignal
            // false plots the state as read.
            _binaryOutputChart.SetGraph("Binary output", binaryOutputOverTimeDataSource, SignalColors.OkColor);

            var qualityBitOverTimeDataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<QualityBitStateSignal>(), invertSignal: false);
            _qualityBitChart.SetGraph("Quality bit", qualityBitOverTimeDataSource, SignalColors.OkColor);
        }

        /// <summary>
        /// Uses the same presence checks as chart creation, so a slider is only requested for a
        /// chart that was built; the quality bit threshold slider is always added.
        /// </summary>
        protected override void AddChartSlidersToCharts()
        {
            if (DeviceModel.HasSignal<DistanceSignal>())
            {
                CreateDistanceSignalSlider();
            }

            if (DeviceModel.HasParameter<RelativeSignalParameter>())
            {
                CreateRelativeSignalSlider();
            }

            if (DeviceModel.HasParameter<RelativeSignalStrengthParameter>())
            {
                CreateRelativeSignalStrengthParameterSlider();
            }

            CreateQualityBitThresholdSlider();
        }

        /// <summary>
        /// Creates the charts, then links time controls in pairs with TimeControls.XAxisMaxRange.
        /// Each optional chart is linked with the quality value chart, which is linked to the
        /// binary output chart, which in turn is linked to the quality bit chart, so every created
        /// chart joins one chain.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            if (DeviceModel.HasSignal<DistanceSignal>())
            {
                CreateDistanceOverTimeChart();
            }

            if (DeviceModel.HasParameter<RelativeSignalParameter>())
            {
                CreateRelativeSignalParameterChart();
            }

            if (DeviceModel.HasParameter<RelativeSignalStrengthParameter>())
            {
                CreateRelativeSignalStrengthParameterChart();
            }

            // Created unconditionally because the bindings below, the graph wiring and the
            // threshold slider use these three without null checks.
            CreateBinaryOutputChart();
            CreateQualityValueChart();
            CreateQualityBitOutputChart();

            if (_distanceOverTimeLiveChart != null)
            {
                ChartUtils.BindFunctionOfTimeControlsReciprocal(_distanceOverTimeLiveChart as IHaveTimeControls, _qualityOverTimeLiveChart as IHaveTimeControls, TimeControls.XAxisMaxRange);
            }

            if (_relativeSignalOverTimeLiveChart != null)
            {
                ChartUtils.BindFunctionOfTimeControlsReciprocal(_relativeSignalOverTimeLiveChart as IHaveTimeControls, _qualityOverTimeLiveChart as IHaveTimeControls, TimeControls.XAxisMaxRange);
            }

            if (_relativeSignalStrengthOverTimeChart != null)
            {
                ChartUtils.BindFunctionOfTimeControlsReciprocal(_relativeSignalStrengthOverTimeChart as IHaveTimeControls, _qualityOverTimeLiveChart as IHaveTimeControls, TimeControls.XAxisMaxRange);
            }

            ChartUtils.BindFunctionOfTimeControlsReciprocal(_qualityOverTimeLiveChart as IHaveTimeControls, _binaryOutputChart as IHaveTimeControls, TimeControls.XAxisMaxRange);
            ChartUtils.BindFunctionOfTimeControlsReciprocal(_binaryOutputChart as IHaveTimeControls, _qualityBitChart as IHaveTimeControls, TimeControls.XAxisMaxRange);
        }

        /// <summary>
        /// Horizontal slider on the distance chart that edits set point 1 within the device's
        /// distance min and max range.
        /// </summary>
        private void CreateDistanceSignalSlider()
        {
            var setPoint1Parameter = DeviceModel.GetParameter<Bdc1SetPoint1Parameter>();

            var distanceSignalChartSliderViewModel = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Title = setPoint1Parameter.Title,
                Parameter = setPoint1Parameter,
                IsReadOnly = IsMonitoringDoc,
                IsBackgroundLowerFilled = true,
                MinRange = DeviceModel.DistanceMinRangeValue,
                MaxRange = DeviceModel.DistanceMaxRangeValue,
            };

            // The null-conditional keeps this a no-op when the distance chart was not created.
            var slider = _distanceOverTimeLiveChart?.AddSlider(distanceSignalChartSliderViewModel);
            // Band visibility follows the polarity parameter, with ActivatedOnClose passed first
            // and ActivatedOnFar second.
            slider?.BindLowerUpperBandVisibilityToParameter(DeviceModel.GetParameter<BdcPolarityParameter>(), BdcPolarityParameter.States.ActivatedOnClose, BdcPolarityParameter.States.ActivatedOnFar);
        }

        /// <summary>
        /// Range slider on the relative signal chart: set point 1 drives the lower handle and set
        /// point 2 the upper one, bounded by the device's relative signal min and max.
        /// </summary>
        private void CreateRelativeSignalSlider()
        {
            var setPoint1Parameter = DeviceModel.GetParameter<Bdc1SetPoint1Parameter>();
            var setPoint2Parameter = DeviceModel.GetParameter<Bdc1SetPoint2Parameter>();

            var relativeSignalSliderConfig = new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                ParameterLowerSlider = setPoint1Parameter,
                ParameterUpperSlider = setPoint2Parameter,
                IsReadOnly = IsMonitoringDoc,
                MinRange = DeviceModel.RelativeSignalMinValue,
                MaxRange = DeviceModel.RelativeSignalMaxValue,
            };

            _relativeSignalOverTimeLiveChart?.AddRangeSlider(relativeSignalSliderConfig);
        }

        /// <summary>
        /// The slider spans 0 to UInt16.MaxValue (65535), while the quality chart axis starts at 1.
        /// </summary>
        private void CreateQualityBitThresholdSlider()
        {
            var qualityBitThreshold = DeviceModel.GetParameter<QualityBitThresholdLongParameter>();

            var qualityBitThresholdChartSliderViewModel = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Parameter = qualityBitThreshold,
                IsReadOnly = IsMonitoringDoc,
                IsBackgroundLowerFilled = true,
                MinRange = 0,
                MaxRange = UInt16.MaxValue
            };

            // No null check here, so this relies on the quality value chart created in
            // InitializeDeviceDocComponents.
            _qualityOverTimeLiveChart.AddSlider(qualityBitThresholdChartSliderViewModel);
        }

        /// <summary>
        /// Edits the same set point 1 parameter as the distance slider. It is bounded by the
        /// relative signal strength slider limits, not by the axis limits used in
        /// CreateRelativeSignalStrengthParameterChart.
        /// </summary>
        private void CreateRelativeSignalStrengthParameterSlider()
        {
            var setPoint1Parameter = DeviceModel.GetParameter<Bdc1SetPoint1Parameter>();
            var relativeSignalStrengthChartSliderViewModel = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Parameter = setPoint1Parameter,
                IsReadOnly = IsMonitoringDoc,
                IsBackgroundLowerFilled = true,
                MinRange = DeviceModel.RelativeSignalStrengthSliderMinValue,
                MaxRange = DeviceModel.RelativeSignalStrengthSliderMaxValue,
            };

            var slider = _relativeSignalStrengthOverTimeChart?.AddSlider(relativeSignalStrengthChartSliderViewModel);
            // The polarity states are passed in the reverse order of the distance slider:
            // ActivatedOnFar first, ActivatedOnClose second.
            slider?.BindLowerUpperBandVisibilityToParameter(DeviceModel.GetParameter<BdcPolarityParameter>(), BdcPolarityParameter.States.ActivatedOnFar, BdcPolarityParameter.States.ActivatedOnClose);
        }

        private void CreateRelativeSignalStrengthParameterChart()
        {
            // The chart is registered through AddDeviceDocComponent, and the value it returns is
            // what the field keeps.
            _relativeSignalStrengthOverTimeChart = AddDeviceDocComponent<ILineOverTimeChartAreaViewModel>(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                new ChartTitle("Relative Signal Strength over Time"),
                new ChartAxisConfig(
                    "Relative signal strength value",
                    Unit.None,
                    DeviceModel.RelativeSignalStrengthMinValue,
                    DeviceModel.RelativeSignalStrengthMaxValue
                ),
                CreateChartSettingSelector(ChartKeys.RelativeSignalStrength)
            ));
        }

        private void CreateRelativeSignalParameterChart()
        {
            // The axis is fixed at 0 to 150 rather than taken from the device model, unlike the
            // range of CreateRelativeSignalSlider.
            _relativeSignalOverTimeLiveChart = AddDeviceDocComponent<ILineOverTimeChartAreaViewModel>(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                new ChartTitle("Relative Signal over Time"),
                new ChartAxisConfig(
                    "Relative signal value",
                    Unit.None,
                    0,
                    150
                ),
                CreateChartSettingSelector(ChartKeys.RelativeSignalParameter)
            ));
        }

        private void CreateDistanceOverTimeChart()
        {
            // The axis top is 5% above the maximum distance; for a maximum of 2000 mm it becomes
            // 2100 mm.
            _distanceOverTimeLiveChart = AddDeviceDocComponent<ILineOverTimeChartAreaViewModel>(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                new ChartTitle("Distance over Time"),
                new ChartAxisConfig(
                    "Distance value",
                    Unit.Millimeter,
                    0,
                    DeviceModel.DistanceMaxRangeValue * 1.05 // adjust a bit more so sliders are not overlapping and sticked to bottom of chart
                ),
                CreateChartSettingSelector(ChartKeys.Distance)
            ));
        }

        private void CreateBinaryOutputChart()
        {
            // Binary charts take no axis config, only a title and a settings selector.
            _binaryOutputChart = AddDeviceDocComponent<IBinaryLineOverTimeChartAreaViewModel>(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                new ChartTitle("Binary Output over Time"),
                CreateChartSettingSelector(ChartKeys.BinaryOutBit)
            ));
        }

        private void CreateQualityBitOutputChart()
        {
            _qualityBitChart = AddDeviceDocComponent<IBinaryLineOverTimeChartAreaViewModel>(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                new ChartTitle("Quality Bit over Time"),
                CreateChartSettingSelector(ChartKeys.QualityBit)
            ));
        }

        private void CreateQualityValueChart()
        {
            // The axis spans 1 to 65535 with percentage as its unit.
            _qualityOverTimeLiveChart = AddDeviceDocComponent<ILineOverTimeChartAreaViewModel>(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                new ChartTitle("Quality Value over Time"),
                new ChartAxisConfig(
                    "Quality value",
                    Unit.Percentage,
                    1,
                    UInt16.MaxValue
                ),
                CreateChartSettingSelector(ChartKeys.QualityValue)
            ));
        }
    }
}
