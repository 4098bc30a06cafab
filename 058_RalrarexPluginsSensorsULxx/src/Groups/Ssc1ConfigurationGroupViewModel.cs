/*
 * Sets up the configuration group for switching signal channel 1 by filling in the
 * channel-specific pieces of the shared SscConfigurationGroupBaseViewModel.
 * InitializeDeviceGroupComponents builds a parameter provider and a command provider, both bound
 * to the device model and to SscType.Ssc1. It fills a HelpIdSet that links each configuration area
 * to a ULxx help key. It then hands all of these to InitializeGroupComponentsWith, together with
 * teach-box hint texts from the device model. That base call builds the actual controls.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.ULxx.DeviceModel.Device101015;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.TeachBox;

namespace Ralrarex.Plugins.Sensors.ULxx.Groups
{
    public class Ssc1ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<ULxxDeviceModel101015>
    {
        /// <summary>
        /// All four dependencies are passed straight to the base class; this class stores none of
        /// them.
        /// </summary>
        public Ssc1ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager, 
            IHelpTipServiceAllocator helpTipServiceAllocator, ICoreServices coreServices, ITeachBoxFactory teachBoxFactory) : base(deviceModelManager, helpTipServiceAllocator, coreServices, teachBoxFactory)
        {
        }

        public override string DisplayName => GroupTitles.SwitchingSignalChannel1;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Shown for parametrization and monitoring documents only, whatever item is passed.
            return doc is Docs.ParametrizationDocViewModel || doc is Docs.MonitoringDocViewModel;
        }
        
        protected override void InitializeDeviceGroupComponents()
        {
            // The parameter provider, the command provider and the later
            // InitializeGroupComponentsWith call all use SscType.Ssc1. Changing the channel in
            // only one of them would mix parameters and commands from different channels.
            var parameterProvider = new SscParameterProvider(DeviceModel, SscType.Ssc1);
            var commandProvider = new SscCommandProvider<ULxxDeviceModel101015>(DeviceModel, SscType.Ssc1);
            // Several entries share one key: EnableWindowMode, EnableLimitMode and MatWindowMode
            // all use "ULxx.MeasurementWindow", and WindowQmat and WindowQmatWMode both use
            // "ULxx.WindowQmatWMode".
            var helpIdSet = new HelpIdSet()
            {
                SwitchModes = "ULxx.SwitchingModes",
                Polarity = "ULxx.Polarity",
                TimeFilter = "ULxx.TimeFilter",
                SwitchSourceList = "ULxx.SwitchOutputFunction",
                FixedLimitMat = "ULxx.FixedLimitMat",
                DynamicMat = "ULxx.DynamicMat",
                WindowQmat = "ULxx.WindowQmatWMode",
                LimitLearning = "ULxx.LimitLearning",
                DynamicMatLearning = "ULxx.MatLearning",
                EnableWindowMode = "ULxx.MeasurementWindow",
                EnableLimitMode = "ULxx.MeasurementWindow",
                WindowQmatWMode = "ULxx.WindowQmatWMode",
                MatWindowMode = "ULxx.MeasurementWindow",
                TeachLimit = "ULxx.TeachLimit",
                TeachSetting = "ULxx.TeachSetting",
                ActivationPointLimit = "ULxx.ActivationPointLimit",
                DeactivationPointLimit = "ULxx.DeactivationPointLimit",
                ActivationPointW = "ULxx.ActivationPointsWMode",
                DeactivationPointW = "ULxx.DeactivationPointsWMode",
                LearnTrigger = "ULxx.LearnTrigger",
                ThresholdDeltaOn = "ULxx.ThresholdDeltaOn",
                ThresholdDeltaOff = "ULxx.ThresholdDeltaOff",
                DelayOn = "ULxx.ActivationDelay",
                DelayOff = "ULxx.DeactivationDelay"
            };

            // The teach-box hint texts come from a static factory on ULxxDeviceModel101015, so
            // they are built without the DeviceModel instance.
            InitializeGroupComponentsWith(parameterProvider, commandProvider, SscType.Ssc1, helpIdSet,
                ULxxDeviceModel101015.CreateHintTextCollectionsForTeachBox());
        }        
    }
}
