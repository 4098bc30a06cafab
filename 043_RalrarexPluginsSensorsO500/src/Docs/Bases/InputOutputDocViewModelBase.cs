/*
 * Builds the input/output document for an O500 device as a set of charts. An analog output chart
 * is always created. Which other charts are created depends on the source chosen by the first
 * digital output parameter. InitializeDeviceDocComponents reads that parameter and creates the
 * charts. AddValueOverTimeGraphsToCharts and AddChartSlidersToCharts then fill only the charts
 * that exist, because each "IsActive" check is a null test on a chart field. When the parameter
 * changes while the document is active, the charts are disposed and rebuilt under a lock, but only
 * if the wanted set differs from the existing one. Subclasses set IsMonitoringDoc, which picks the
 * hosting tabbed document and makes the analog sliders read-only.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.O500.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.O500.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Bases
{
    public abstract class InputOutputDocViewModelBase : DeviceDocBaseViewModel<O500DeviceModelBase>
    {
        private readonly IChartAreaFactory _chartAreaFactory;

        /// <summary>
        /// Held by UpdateActiveCharts so that disposing and recreating the chart fields happen as
        /// one step.
        /// </summary>
        private readonly object _chartInstancesLock = new object();

        private IBinaryLineOverTimeChartAreaViewModel _alarmBinaryChart;

        private IStationaryChartAreaViewModel _analogOutputChart;

        /// <summary>
        /// Set in InitializeEssentialParameters. The three DigOutIsActive properties dereference
        /// it, so it must be set before any ShouldBeActive or mismatch check runs.
        /// </summary>
        private IDigitalOutputSourceParameter _digitalOutputSourceParameter;

        private ILineOverTimeChartAreaViewModel _distanceChart;

        private IBinaryLineOverTimeChartAreaViewModel _qualityBinaryChart;

        private ILineOverTimeChartAreaViewModel _qualityValueChart;

        private IBinaryLineOverTimeChartAreaViewModel _ssc1BinaryChart;

        /// <summary>
        /// Set by derived classes. It decides which tabbed document this one belongs to and whether
        /// the analog output sliders can be edited.
        /// </summary>
        protected bool IsMonitoringDoc;
        
        protected InputOutputDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }
        
        public override string DisplayName => DocTitles.InputOutput;
        
        /// <summary>
        /// Always true, so the analog chart is created on every initialization and is never flagged
        /// for removal.
        /// </summary>
        private bool AnalogOutputChartShouldBeActive => true;
        
        /// <summary>
        /// The ShouldBeActive properties follow the current digital output source, while the
        /// Is/AreActive properties follow which chart fields are non-null. A mismatch between the
        /// two triggers a rebuild.
        /// </summary>
        private bool QualityChartsShouldBeActive => QualityDigOutIsActive;

        private bool AlarmChartShouldBeActive => AlarmDigOutIsActive;

        private bool DistanceAndSsc1BinaryChartsShouldBeActive => Ssc1DigOutIsActive;

        private bool AnalogOutputChartIsActive => _analogOutputChart != null;

        private bool QualityChartsAreActive => _qualityBinaryChart != null && _qualityValueChart != null;

        private bool AlarmChartIsActive => _alarmBinaryChart != null;

        private bool DistanceChartIsActive => _distanceChart != null;

        /// <summary>
        /// The distance and SSC 1 binary charts count as one group because they are created and
        /// time-bound together.
        /// </summary>
        private bool DistanceAndSsc1BinaryChartsAreActive =>
            DistanceChartIsActive && _ssc1BinaryChart != null;

        private bool Ssc1DigOutIsActive => _digitalOutputSourceParameter.IsSsc1Active();

        private bool QualityDigOutIsActive => _digitalOutputSourceParameter.IsQualityActive();

        private bool AlarmDigOutIsActive => _digitalOutputSourceParameter.IsAlarmActive();
        
        public override int SortingIndex => 2;
        
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // Parametrization documents attach to the parametrization tab; monitoring documents
            // attach to the monitoring tab.
            if (!IsMonitoringDoc)
            {
                return item is ParametrizationTabbedDocViewModel;
            }

            return item is MonitoringTabbedDocViewModel;
        }

        protected override void ActivateContent()
        {
            // Rebuilds only when the existing charts no longer match the digital output source.
            // Because this reads _digitalOutputSourceParameter, components must have been
            // initialized before activation.
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
            }
            
            // Removing the handler before adding it keeps repeated activations from subscribing it
            // twice.
            _digitalOutputSourceParameter.ValueChanged -= DigitalOutputSourceParameter_ValueChanged;
            _digitalOutputSourceParameter.ValueChanged += DigitalOutputSourceParameter_ValueChanged;

            base.ActivateContent();
        }

        protected override void DeactivateContent()
        {
            // After deactivation, changes to the source parameter no longer rebuild charts. The
            // null check covers deactivation before initialization.
            base.DeactivateContent();
            
            if (_digitalOutputSourceParameter != null)
            {
                _digitalOutputSourceParameter.ValueChanged -= DigitalOutputSourceParameter_ValueChanged;
            }
        }

        protected override void InitializeDeviceDocComponents()
        {
            // Must run first, since every ShouldBeActive property below reads the parameter it
            // loads. For example, with the quality source selected, the analog, quality binary and
            // quality value charts are created, and neither the distance/SSC 1 pair nor the alarm
            // chart is.
            InitializeEssentialParameters();
            
            if (AnalogOutputChartShouldBeActive)
            {
                InitializeAnalogOutputChart();
            }

            if (DistanceAndSsc1BinaryChartsShouldBeActive)
            {
                InitializeSsc1BinaryChart();
                InitializeDistanceChart();
                
                // Ties the IsPaused time control of the two charts to each other so they pause
                // together.
                BindFunctionOfTimeControlsReciprocal(_distanceChart, _ssc1BinaryChart);
            }

            if (QualityChartsShouldBeActive)
            {
                InitializeQualityBitBinaryChart();
                InitializeQualityValueChart();
            }

            if (AlarmChartShouldBeActive)
            {
                InitializeAlarmBitBinaryChart();
            }
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            // Guarded by whether the charts exist rather than by the parameter, so only charts
            // created by the last initialization are filled.
            if (DistanceAndSsc1BinaryChartsAreActive)
            {
                SetDistanceLineGraphToDistanceChart();
                
                var ssc1State = DeviceModel.GetSignal<Ssc1StateSignal>();
                SetSscXBinaryLineGraphToBinaryChart(_ssc1BinaryChart, "SSC 1", ssc1State);
            }
            
            if (QualityChartsAreActive)
            {
                SetSscXBinaryLineGraphToBinaryChart(_qualityBinaryChart, "Quality Bit", DeviceModel.GetSignal<QualityBitStateSignal>());
                SetQualityValueLineGraphToQualityValueChart();
            }

            if (AlarmChartIsActive)
            {
                SetSscXBinaryLineGraphToBinaryChart(_alarmBinaryChart, "Alarm", DeviceModel.GetSignal<AlarmStateSignal>());
            }
        }

        protected override void AddChartSlidersToCharts()
        {
            // Needs both the distance chart and SSC 1 as the current source before the setpoint
            // sliders are added.
            if (DistanceChartIsActive && Ssc1DigOutIsActive)
            {
                var ssc1Setpoint1Parameter = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();
                // Set point 2 is optional. When the device model lacks it, null is passed on.
                var ssc1Setpoint2Parameter = DeviceModel.HasParameter<Ssc1SetPoint2Parameter>() ? DeviceModel.GetParameter<Ssc1SetPoint2Parameter>() : null;
                var ssc1SwitchModeParameter = DeviceModel.GetParameter<Ssc1SwitchModeParameter>();
                var ssc1PolarityParameter = DeviceModel.GetParameter<Ssc1PolarityParameter>();

                ChartUtils.SetChartSliderToChart(
                    _distanceChart,
                    ssc1Setpoint1Parameter,
                    ssc1Setpoint2Parameter,
                    ssc1SwitchModeParameter,
                    ssc1PolarityParameter,
                    true);
            }
            
            if (QualityChartsAreActive)
            {
                // A read-only threshold line for the quality bit, with the area below it filled.
                _qualityValueChart
                    ?.AddSlider(new ChartSliderConfig
                    {
                        Orientation = SliderOrientation.Horizontal,
                        Parameter = DeviceModel.GetParameter<QualityBitThresholdLongParameter>(),
                        IsReadOnly = true,
                        IsBackgroundLowerFilled = true,
                        IsBackgroundUpperFilled = false
                    });
            }
            
            if (AnalogOutputChartIsActive)
            {
                SetChartSliderToAnalogOutputChart();
            }
        }

        protected override void DisposeDeviceDocComponents()
        {
            // Base disposal runs first. The fields are then nulled so the IsActive checks report
            // no charts, which lets the mismatch checks detect the need for a rebuild.
            // _digitalOutputSourceParameter is kept, because initialization loads it again.
            base.DisposeDeviceDocComponents();
            
            _distanceChart = null;
            _ssc1BinaryChart = null;
            _qualityBinaryChart = null;
            _qualityValueChart = null;
            _alarmBinaryChart = null;
            _analogOutputChart = null;
        }

        private void SetChartSliderToAnalogOutputChart()
        {
            // The two range sliders are bound to the same four parameters that define the line's
            // two points: first the min/max process values, then the min/max output values. They
            // are editable only outside the monitoring document.
            _analogOutputChart.AddRangeSlider(
                new ChartRangeSliderConfig
                {
                    Orientation = SliderOrientation.Vertical,
                    KeepSliderInChartRange = true,
                    ParameterLowerSlider = DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>(),
                    ParameterUpperSlider = DeviceModel.GetParameter<AnalogOutputMaxProcessValueParameter>(),
                    IsBackgroundInsideFilled = true,
                    IsBackgroundOutsideFilled = false,
                    IsReadOnly = IsMonitoringDoc
                },
                true);

            _analogOutputChart.AddRangeSlider(
                new ChartRangeSliderConfig
                {
                    Orientation = SliderOrientation.Horizontal,
                    KeepSliderInChartRange = true,
                    ParameterLowerSlider = DeviceModel.GetParameter<AnalogOutputMinValueLongParameter>(),
                    ParameterUpperSlider = DeviceModel.GetParameter<AnalogOutputMaxValueLongParameter>(),
                    IsBackgroundInsideFilled = true,
                    IsBackgroundOutsideFilled = false,
                    IsReadOnly = IsMonitoringDoc
                },
                true);
        }

        private void InitializeEssentialParameters()
        {
            // Always reads Digital Output 1's source. The refresh call comes before any
            // ShouldBeActive property reads the value.
            _digitalOutputSourceParameter = DeviceModel.GetParameter<IDigitalOutput1SourceParameter>();
            _digitalOutputSourceParameter.UpdateIfDynamicOrNotInSync();
        }

        private bool ChartIsActiveButNotInitialized()
        {
            // True when some group should exist but its chart fields are null. For example, if the
            // source switches from alarm to SSC 1, the distance/SSC 1 pair should be active but is
            // not, so this returns true.
            return (DistanceAndSsc1BinaryChartsShouldBeActive && DistanceAndSsc1BinaryChartsAreActive == false)
                   || (QualityChartsShouldBeActive && QualityChartsAreActive == false)
                   || (AlarmChartShouldBeActive && AlarmChartIsActive == false)
                   || (AnalogOutputChartShouldBeActive && AnalogOutputChartIsActive == false);
        }

        private bool ChartIsNotActiveButInitialized()
        {
            // True when a group exists but its source is no longer selected. For example, if the
            // alarm chart exists and the source changes away from alarm, this returns true. The
            // analog term never fires, because its ShouldBeActive is constant.
            return (DistanceAndSsc1BinaryChartsShouldBeActive == false && DistanceAndSsc1BinaryChartsAreActive)
                   || (QualityChartsShouldBeActive == false && QualityChartsAreActive)
                   || (AlarmChartShouldBeActive == false && AlarmChartIsActive)
                   || (AnalogOutputChartShouldBeActive == false && AnalogOutputChartIsActive);
        }

        private void InitializeAnalogOutputChart()
        {
            var minimumOutputLongParameter = DeviceModel.GetParameter<AnalogOutputMinValueLongParameter>();
            var maximumOutputLongParameter = DeviceModel.GetParameter<AnalogOutputMaxValueLongParameter>();
            // The distance range bounds the x axis. The y bounds come from the output parameters'
            // scaled values at creation time.
            var (measurementRangeMin, measurementRangeMax) = DeviceModel.GetDistanceRange();
            
            // Two points, built from the process-value parameters and the output-value parameters,
            // define the stationary line.
            var dataSourceParameterSet = new TwoPointParameterSet(
                DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>(),
                DeviceModel.GetParameter<AnalogOutputMaxProcessValueParameter>(),
                minimumOutputLongParameter,
                maximumOutputLongParameter)
            {
                XFactor = 0.1,
                YFactor = 0.1,
                MinX = measurementRangeMin,
                MaxX = measurementRangeMax,
                MinY = minimumOutputLongParameter.ScaledValue,
                MaxY = maximumOutputLongParameter.ScaledValue
            };
            var dataSource = new TwoPointStationaryDataSource(dataSourceParameterSet);

            // The y-axis unit follows the maximum output parameter. The x axis is always in
            // millimeters.
            var unit = maximumOutputLongParameter.Unit;
            // Both axes take their bounds from the parameter set, so the line spans the axes when
            // the chart is created.
            var xAxisConfig = new ChartAxisConfig("Distance", Unit.Millimeter, dataSourceParameterSet.MinX, dataSourceParameterSet.MaxX);
            var yAxisConfig = new ChartAxisConfig("Output", unit, dataSourceParameterSet.MinY, dataSourceParameterSet.MaxY);
            var title = new ChartTitle("Analog Output Configuration");
            
            _analogOutputChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateStationaryChartAreaViewModel(title, xAxisConfig, yAxisConfig, CreateChartSettingSelector(ChartKeys.AnalogOutputConfiguration)));
            // Added with an empty title.
            _analogOutputChart.AddLineGraph("", dataSource, SignalColors.StationaryValueColor);
        }

        private void InitializeDistanceChart()
        {
            var (measurementRangeMin, measurementRangeMax) = DeviceModel.GetDistanceRange();
            var xAxisConfig = new ChartAxisConfig("Distance Value", Unit.Millimeter, measurementRangeMin, measurementRangeMax);
            var title = "Distance Value over Time";
            // Only call path is under Ssc1DigOutIsActive, so the suffix is always appended there.
            if (Ssc1DigOutIsActive)
            {
                title += " as Input of SSC 1";
            }
            
            _distanceChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(new ChartTitle(title), xAxisConfig, CreateChartSettingSelector(ChartKeys.Distance)));
        }

        private void InitializeQualityValueChart()
        {
            // Fixed axis range, independent of the device model.
            var yAxisConfig = new ChartAxisConfig("Quality Value", Unit.Percentage, 0, 3000);
            var title = new ChartTitle("Quality Value over Time as Input of Quality Bit");
            
            _qualityValueChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(title, yAxisConfig, CreateChartSettingSelector(ChartKeys.QualityValue)));
        }

        private void InitializeSsc1BinaryChart()
        {
            var title = new ChartTitle("SSC 1 State over Time as Digital Output 1");
            
            _ssc1BinaryChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(title, CreateChartSettingSelector(ChartKeys.Ssc1Binary)));
        }

        private void InitializeQualityBitBinaryChart()
        {
            _qualityBinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                new ChartTitle("Quality Bit as Digital Output"), CreateChartSettingSelector(ChartKeys.QualityBit)));
        }

        private void InitializeAlarmBitBinaryChart()
        {
            _alarmBinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                new ChartTitle("Alarm Bit as Digital Output"), CreateChartSettingSelector(ChartKeys.AlarmBit)));
        }

        private void UpdateActiveCharts()
        {
            // Order matters: disposal nulls the fields, initialization recreates them for the
            // current source, and graphs and sliders then attach only to the charts that now
            // exist.
            lock (_chartInstancesLock)
            {
                DisposeDeviceDocComponents();
                
                InitializeDeviceDocComponents();
                AddValueOverTimeGraphsToCharts();
                AddStateOverTimeGraphsToCharts();
                AddChartSlidersToCharts();
            }
        }

        private void SetDistanceLineGraphToDistanceChart()
        {
            // Clearing first makes repeated calls replace the distance graph rather than stack a
            // second one.
            _distanceChart.ClearGraphs();
                
            var distanceValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            var dataSource = new NumericSignalOverTimeDataSource(distanceValueSignal, 1);
            _distanceChart.AddGraph("Distance Value", dataSource, SignalColors.OverTimeValueColor);
        }

        private void SetQualityValueLineGraphToQualityValueChart()
        {
            var qualityValueLongParameter = DeviceModel.GetParameter<QualityValueLongParameter>();
            // Plots a parameter's value over time rather than a signal.
            var dataSource = new NumericOverTimeParameterDataSource(qualityValueLongParameter);
            _qualityValueChart.AddGraph("Quality value", dataSource, SignalColors.OverTimeValueColor);
        }

        private void DigitalOutputSourceParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // Fires on every value change, but a rebuild happens only when the chart set no longer
            // matches.
            UpdateActiveChartsIfNecessary();
        }

        private void UpdateActiveChartsIfNecessary()
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
                // Repeats the base activation after the rebuild, matching the order used in
                // ActivateContent.
                base.ActivateContent();
            }
        }

        private static void BindFunctionOfTimeControlsReciprocal(
            IChartAreaViewModel firstChart, 
            IChartAreaViewModel secondChart)
        {
            // The as casts pass null for any chart that does not implement IHaveTimeControls.
            ChartUtils.BindFunctionOfTimeControlsReciprocal(
                firstChart as IHaveTimeControls, 
                secondChart as IHaveTimeControls, 
                TimeControls.IsPaused);
        }

        /// <summary>
        /// Used for the SSC 1, quality bit and alarm charts alike. Each gets a binary state graph
        /// drawn in the alert color.
        /// </summary>
        private static void SetSscXBinaryLineGraphToBinaryChart(
            IBinaryLineOverTimeChartAreaViewModel binaryChart, 
            string title,
            IStateSignal signal)
        {
            var dataSource = new BinaryOverTimeSignalDataSource(signal);
            binaryChart.SetGraph(title, dataSource, SignalColors.AlertColor);
        }
    }
}
