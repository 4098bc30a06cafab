/*
 * Shows one line chart of the measurement value signal, titled according to the MDC mode, with a
 * "Switch point" slider bound to SSC 1 set point 1. The slider's lower and upper band visibility
 * follows the polarity parameter. The MDC state title used for the last build is remembered, and
 * UpdateCurrentItem rebuilds the chart only when the device reports a different one. A
 * display-unit change disposes all components, recomposes them and activates the view again, which
 * renews the unit subscription.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OF10.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.OF10.Docs.Parametrization;
using Ralrarex.Plugins.Sensors.OF10.Parameter;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OF10.Docs.Bases
{
    public abstract class SscDocViewModelBase : DeviceDocBaseViewModel<OF10DeviceModelBase>
    {
        private readonly IChartAreaFactory _chartAreaFactory;
        private DisplayModeParameter _displayModeParameter;
        private ILineOverTimeChartAreaViewModel _signalLevelValueChart;
        /// <summary>
        /// Holds the ActualDeviceState title recorded at the end of InitializeSignalLevelChart;
        /// UpdateCurrentItem compares against it to skip unneeded rebuilds.
        /// </summary>
        private string _lastProcessedMdcState = "";
        protected bool IsMonitoringDoc;

        protected SscDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        public override string DisplayName
        {
            get { return DocTitles.SwitchingSignalChannels; }
        }

        public override int SortingIndex
        {
            // Places this document between data acquisition (0) and the local user interface (2).
            get { return 1; }
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return IsMonitoringDoc ? item is MonitoringTabbedDocViewModel : item is ParametrizationTabbedDocViewModel;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            // Compares state titles, not state objects, so a rebuild happens only when the title
            // of the device's actual MDC state changes.
            string currentMdcStateTitle = DeviceModel.GetParameter<MdcSourceParameter>().ActualDeviceState.Title;
            if (currentMdcStateTitle == _lastProcessedMdcState) return;

            // Dispose, then build the chart, then add the slider. Building records the new state
            // title, so a repeated call in the same state returns early.
            DisposeDeviceDocComponents();
            InitializeSignalLevelChart();
            AddChartSlidersToCharts();
        }

        protected override void ActivateContent()
        {
            // Unsubscribes from the previously held instance before fetching and subscribing
            // again, which leaves a single handler registration.
            if (_displayModeParameter != null) _displayModeParameter.UnsubscribeUnitChanged(HandleUnitChangedEvent);
            _displayModeParameter = DeviceModel.GetParameter<DisplayModeParameter>();
            _displayModeParameter.SubscribeUnitChanged(HandleUnitChangedEvent);
            base.ActivateContent();
        }

        protected override void DeactivateContent()
        {
            if (_displayModeParameter != null) _displayModeParameter.UnsubscribeUnitChanged(HandleUnitChangedEvent);
            base.DeactivateContent();
        }

        protected override void InitializeDeviceDocComponents()
        {
            InitializeSignalLevelChart();
        }

        protected override void AddChartSlidersToCharts()
        {
            // Requires _signalLevelValueChart to be built already; every path that calls this
            // first runs InitializeSignalLevelChart.
            var setPointParameter = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();
            var polarityParameter = DeviceModel.GetParameter<Ssc1PolarityParameter>();

            var slider = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Title = "Switch point",
                Parameter = setPointParameter,
                IsReadOnly = IsMonitoringDoc
            };
            // Band visibility on the slider is tied to the polarity parameter through the two
            // given polarity states.
            _signalLevelValueChart.AddSlider(slider).BindLowerUpperBandVisibilityToParameter(polarityParameter, PolarityParameterBase.States.SinkMwArm, PolarityParameterBase.States.Push);
        }

        private void HandleUnitChangedEvent(object sender, UnitChangedEventArgs e)
        {
            ReinitializeCharts();
        }

        /// <summary>
        /// Same teardown, recompose and activate sequence as the data-acquisition document,
        /// triggered by a display-unit change.
        /// </summary>
        private void ReinitializeCharts()
        {
            DisposeDeviceDocComponents();
            InitializeAndComposeDeviceDocComponents();
            ActivateContent();
        }

        private void InitializeSignalLevelChart()
        {
            MdcSourceParameter mdcSourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();

            string chartTitle;
            Unit chartUnit;

            // The signal-level check comes first, so it wins if both modes report active; anything
            // else gets the switch-points title. All three branches use percent and the same -100
            // to 100 axis.
            if (mdcSourceParameter.IsSsc1SignalLevelActive())
            {
                chartTitle = "Intensity Value over Time";
                chartUnit = Unit.Percentage;
            }
            else if (mdcSourceParameter.IsSsc1QualityActive())
            {
                chartTitle = "Quality Value over Time";
                chartUnit = Unit.Percentage;
            }
            else
            {
                chartTitle = "Switch Points over Time";
                chartUnit = Unit.Percentage;
            }

            var chartAxisConfig = new ChartAxisConfig(chartTitle, chartUnit, -100, 100);
            _signalLevelValueChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(new ChartTitle(chartTitle), chartAxisConfig, null)
            );
            _signalLevelValueChart.AutoScaleYIsActive = true;

            // Whatever the title, the graph always plots the measurement value signal.
            var dataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<MeasurementValueSignal>());
            _signalLevelValueChart.AddGraph(chartTitle, dataSource, SignalColors.OverTimeValueColor);

            // Recorded after the chart is built, so UpdateCurrentItem will compare future states
            // against the mode this chart was built for.
            _lastProcessedMdcState = mdcSourceParameter.ActualDeviceState.Title;
        }
    }
}
