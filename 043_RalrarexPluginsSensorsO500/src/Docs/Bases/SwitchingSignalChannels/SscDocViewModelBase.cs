using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Bases.SwitchingSignalChannels
{
    /// <summary>
    /// View model of the SSC chart area tools
    /// </summary>
    public abstract class SscDocViewModelBase : DeviceDocBaseViewModel<O500DeviceModelBase>, IHaveSubTitle
    {
        /// <summary>
        /// Chart area factory
        /// </summary>
        protected readonly IChartAreaFactory ChartAreaFactory;

        /// <summary>
        /// The field is assigned by the derived constructors through SubTitle, so it is non-null
        /// once construction has finished.
        /// </summary>
        private string _subTitle = null!;

        /// <summary>
        /// Marks if this doc is the software switching signal channel doc of monitoring group
        /// </summary>
        protected bool IsMonitoringDoc;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SscDocViewModelBase"/> class.
        /// </summary>
        protected SscDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            // The factory is kept for derived classes, which create their charts later in
            // InitializeDeviceDocComponents rather than in the constructor.
            ChartAreaFactory = chartAreaFactory;
        }
        #endregion

        #region Implementation of IHaveSubTitle
        /// <summary>
        /// Specifies the sub title to display in the header bar e.g. "Recipe 3"
        /// </summary>
        public string SubTitle
        {
            // The setter goes through Set so that the header bar is notified of changes to the sub
            // title.
            get => _subTitle;
            protected set => Set(ref _subTitle, value);
        }
        #endregion

        #region Override of DeviceDocBaseViewModel<O500DeviceModelBase>
        /// <summary>
        /// Determines if this doc belongs to a device model's item, eg. to activate it or to open it
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // IsMonitoringDoc chooses between the monitoring and parametrization tabbed docs, and
            // derived classes repeat this same check.
            return IsMonitoringDoc ?
            item is Docs.Monitoring.SubDocs.SwitchingSignalChannels.SscsMonitoringTabbedDocViewModel :
            item is Docs.Parametrization.SubDocs.SwitchingSignalChannels.SscsParametrizationTabbedDocViewModel;
        }
        #endregion

        /// <summary>
        /// Adds the SSC sliders to a chart
        /// </summary>
        /// <param name="chart"></param>
        /// <param name="polarityPara"></param>
        /// <param name="switchModePara"></param>
        /// <param name="setPoint1Para"></param>
        /// <param name="setPoint2Para"></param>
        protected void AddChartSlidersToChart(IChartAreaViewModel chart, IPolarityParameter polarityPara, ISscSwitchModeParameter switchModePara, ISscSetPointParameter setPoint1Para, ISscSetPointParameter? setPoint2Para)
        {
            //Slider for single threshold mode 
            StateVisibilityCondition oneThresholdSingleValueCondition = new(switchModePara, SscSwitchModeParameterBase.States.SingleThreshold);
            // This slider shows only in single threshold mode and fills below the switch point,
            // while polarity later decides which band is drawn.
            ChartSliderConfig setPoint1SingleValueSliderConfig = new()
            {
                Orientation = SliderOrientation.Horizontal,
                Title = "Switch point",
                Parameter = setPoint1Para,
                VisibilityCondition = oneThresholdSingleValueCondition,
                IsBackgroundLowerFilled = true,
                IsBackgroundUpperFilled = false,
                IsReadOnly = IsMonitoringDoc
            };

            //Slider for window mode 
            StateVisibilityCondition oneThresholdTwoValuesCondition = new(switchModePara, SscSwitchModeParameterBase.States.Window);
            // In window mode set point 2 drives the lower slider and set point 1 the upper one, so
            // the window lies between them.
            ChartRangeSliderConfig setPoint1WindowSliderConfig = new()
            {
                Orientation = SliderOrientation.Horizontal,
                ParameterLowerSlider = setPoint2Para,
                ParameterUpperSlider = setPoint1Para,
                VisibilityCondition = oneThresholdTwoValuesCondition,
                IsBackgroundInsideFilled = true,
                IsBackgroundOutsideFilled = false,
                IsReadOnly = IsMonitoringDoc
            };

            // Polarity AlarmOn shows the lower band and AlarmOff the upper band, so changing
            // polarity flips the highlighted side without moving the slider.
            chart.AddSlider(setPoint1SingleValueSliderConfig).BindLowerUpperBandVisibilityToParameter(polarityPara, PolarityParameterBase.States.AlarmOn, PolarityParameterBase.States.AlarmOff);
            // The range slider's inner band is shown for AlarmOn and its outer band for AlarmOff,
            // mirroring the single-threshold slider.
            chart.AddRangeSlider(setPoint1WindowSliderConfig, true).BindInnerOuterBandVisibilityToParameter(polarityPara, PolarityParameterBase.States.AlarmOn, PolarityParameterBase.States.AlarmOff);
        }
    }
}
