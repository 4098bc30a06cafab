namespace Ralrarex.Plugins.Sensors.O40.Docs.Bases
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
    using Ralrarex.Common.Utils;
    using Ralrarex.Visuals.ChartArea;
    using Ralrarex.Visuals.ChartArea.Charts.Axes;
    using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
    using Ralrarex.Visuals.ChartArea.Charts.Sliders;
    using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
    using Ralrarex.Visuals.ChartArea.Components;
    using Ralrarex.Visuals.ChartArea.Types.Interfaces;
    using Ralrarex.Visuals.SensorPlugin;
    using Ralrarex.Visuals.SensorPlugin.Docs;

    /// <summary>
    /// An abstract implementation of a <see cref="DeviceDocBaseViewModel{O40DeviceModelBase}"/> for sensor properties.
    /// </summary>
    public abstract class ChartDocViewModelBase : DeviceDocBaseViewModel<O40DeviceModelBase>
    {
        /// <summary>
        /// The quality text.
        /// </summary>
        protected const string QualityText = "Quality Value";

        /// <summary>
        /// The quality chart text.
        /// </summary>
        protected const string QualityChartText = "Quality Value over Time";

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartDocViewModelBase" /> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        /// <param name="chartAreaFactory">The chart area factory.</param>
        protected ChartDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager)
        {
            // The factory is stored here and used by every Initialize chart method in this class.
            _chartAreaFactory = chartAreaFactory;
        }

        /// <summary>
        /// The ssc binary chart title
        /// </summary>
        protected const string SscBinaryChartTitle = "SSC State over Time";

        /// <summary>
        /// The digital output ssc binary chart title
        /// </summary>
        protected const string DigitalOutputSscBinaryChartTitle = "SSC State over Time as Digital Output";

        /// <summary>
        /// The digital output alarm bit binary chart title
        /// </summary>
        protected const string DigitalOutputAlarmBitBinaryChartTitle = "Alarm Bit over Time as Digital Output";

        /// <summary>
        /// The digital output quality bit binary chart title
        /// </summary>
        protected const string DigitalOutputQualityBitBinaryChartTitle = "Quality Bit over Time as Digital Output";

        private readonly IChartAreaFactory _chartAreaFactory;

        /// <summary>
        /// The alarm binary chart
        /// </summary>
        protected IBinaryLineOverTimeChartAreaViewModel _alarmBinaryChart;

        /// <summary>
        /// The quality binary chart
        /// </summary>
        protected IBinaryLineOverTimeChartAreaViewModel _qualityBinaryChart;

        /// <summary>
        /// The quality value chart.
        /// </summary>
        protected ILineOverTimeChartAreaViewModel _qualityValueChart;

        /// <summary>
        /// The ssc binary chart
        /// </summary>
        protected IBinaryLineOverTimeChartAreaViewModel _sscBinaryChart;

        /// <summary>
        /// Is monitoring document
        /// </summary>
        protected bool IsMonitoringDoc;

        /// <summary>
        /// Adds the slider to quality chart.
        /// </summary>
        protected void AddSliderToQualityChart()
        {
            // The slider is bound to the quality bit threshold parameter, so dragging it writes
            // the threshold unless the slider is read-only in a monitoring doc.
            var parameter = DeviceModel.GetParameter<QualityBitThresholdLongParameter>();
            // The area below the threshold is filled and the area above is not, which marks the
            // band of quality values under the threshold.
            var sliderConfig = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Title = parameter.Title,
                Parameter = parameter,
                IsBackgroundLowerFilled = true,
                IsBackgroundUpperFilled = false,
                IsReadOnly = IsMonitoringDoc
            };

            // Unlike the read-only variant, this call has no null check, so
            // InitializeQualityValueChart must run first or this throws.
            _qualityValueChart.AddSlider(sliderConfig);
        }

        /// <summary>
        /// Adds the read only slider to quality chart.
        /// </summary>
        protected void AddReadOnlySliderToQualityChart()
        {
            // This variant is always read-only and has no title, whatever the monitoring flag
            // says.
            var parameter = DeviceModel.GetParameter<QualityBitThresholdLongParameter>();
            var config = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Parameter = parameter,
                IsReadOnly = true,
                IsBackgroundLowerFilled = true,
                IsBackgroundUpperFilled = false
            };

            // The null-conditional call skips the slider silently when the quality chart was never
            // initialized.
            _qualityValueChart?.AddSlider(config);
        }

        /// <summary>
        /// Initializes the quality value chart.
        /// </summary>
        protected void InitializeQualityValueChart()
        {
            // The axis range is fixed at 0 to 3000 with no unit, so quality values above 3000 fall
            // outside the visible range.
            var axisConfig = new ChartAxisConfig(QualityText, Unit.None, 0d, 3000d);
            var title = new ChartTitle(QualityChartText);
            // AddDeviceDocComponent returns the added chart, and that chart is kept so graphs and
            // sliders can be attached to it later.
            _qualityValueChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(title, axisConfig, CreateChartSettingSelector(ChartKeys.QualityValue)));
        }

        /// <summary>
        /// Initializes the ssc binary chart.
        /// </summary>
        /// <param name="title">The title.</param>
        protected void InitializeSscBinaryChart(string title)
        {
            ChartTitle titleContainer = new(title);
            // The SSC chart uses the caller's title, so one setting key serves both the plain SSC
            // title and the digital-output SSC title.
            _sscBinaryChart = AddDeviceDocComponent(
                    _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(titleContainer, CreateChartSettingSelector(ChartKeys.SscBinary)));
        }

        /// <summary>
        /// Initializes the quality bit binary chart.
        /// </summary>
        protected void InitializeQualityBitBinaryChart()
        {
            // Each binary chart has its own setting key, so the stored chart settings of the
            // quality bit and the alarm bit stay separate.
            _qualityBinaryChart = AddDeviceDocComponent(
                                    _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                                        new ChartTitle(DigitalOutputQualityBitBinaryChartTitle),
                                        CreateChartSettingSelector(ChartKeys.QualityBit)));
        }

        /// <summary>
        /// Initializes the alarm bit binary chart.
        /// </summary>
        protected void InitializeAlarmBitBinaryChart()
        {
            _alarmBinaryChart = AddDeviceDocComponent(
                                    _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                                        new ChartTitle(DigitalOutputAlarmBitBinaryChartTitle),
                                        CreateChartSettingSelector(ChartKeys.AlarmBit)));
        }

        /// <summary>
        /// Adds the value to quality chart.
        /// </summary>
        protected void AddValueToQualityChart()
        {
            // The graph reads the concrete QualityValueLongParameter, while the text view model
            // uses the IQualityValueLongParameter interface, so the device model must resolve
            // both.
            var source = new NumericOverTimeParameterDataSource(DeviceModel.GetParameter<QualityValueLongParameter>());
            // This must run after InitializeQualityValueChart, because the chart field is used
            // without a null check.
            _qualityValueChart.AddGraph(QualityText, source, SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// Sets the SSC x binary line graph to binary chart.
        /// </summary>
        /// <param name="binaryChart">The binary chart.</param>
        /// <param name="title">The title.</param>
        /// <param name="signal">The signal.</param>
        protected static void SetSscXBinaryLineGraphToBinaryChart(IBinaryLineOverTimeChartAreaViewModel binaryChart, string title, IStateSignal signal)
        {
            var source = new BinaryOverTimeSignalDataSource(signal);
            // SetGraph is used instead of AddGraph, so each binary chart shows only one line,
            // drawn in the alert color.
            binaryChart.SetGraph(title, source, SignalColors.AlertColor);
        }
    }
}
