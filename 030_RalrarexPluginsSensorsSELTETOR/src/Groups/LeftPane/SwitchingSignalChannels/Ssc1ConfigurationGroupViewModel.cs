/*
 * Configures the left-pane group for the first switching signal channel. It appears only beside
 * documents derived from Ssc1DocViewModelBase. On initialization it binds a parameter provider and
 * a command provider to the current device model for SscType.Ssc1. It then hands both, with a set
 * of help ids, to the shared base initialization.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.SELTETOR.Help;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Groups.LeftPane.SwitchingSignalChannels
{
    public class Ssc1ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<SELTETORDeviceModelBase>
    {
        public Ssc1ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator,
            ICoreServices coreServices,
            ITeachBoxFactory teachBoxFactory)
            : base(deviceModelManager, helpTipServiceAllocator, coreServices, teachBoxFactory)
        {
        }

        public override string DisplayName => GroupTitles.SwitchingSignalChannel1;

        /// <summary>
        /// The item argument is ignored and the match depends on the document's type alone, so any
        /// subclass of Ssc1DocViewModelBase also gets this group.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Ssc1DocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The two providers and the InitializeGroupComponentsWith call each take the channel
            // separately, so all three must name SscType.Ssc1 and any change has to be made in all
            // three places.
            var parameterProvider = new SscParameterProvider(DeviceModel, SscType.Ssc1);
            var commandProvider = new SscCommandProvider<SELTETORDeviceModelBase>(DeviceModel, SscType.Ssc1);

            // SwitchModes gets HelpIds.SwitchPoints, while the other five keys take help ids of
            // matching names.
            var helpIdSet = new HelpIdSet
            {
                SwitchModes = HelpIds.SwitchPoints,
                Hysteresis = HelpIds.Hysteresis,
                Polarity = HelpIds.Polarity,
                ResponseDelay = HelpIds.ResponseDelay,
                ReleaseDelay = HelpIds.ReleaseDelay,
                MinumumPulseDuration = HelpIds.MinimumPulseDuration
            };

            InitializeGroupComponentsWith(parameterProvider, commandProvider, SscType.Ssc1, helpIdSet);
        }
    }
}
