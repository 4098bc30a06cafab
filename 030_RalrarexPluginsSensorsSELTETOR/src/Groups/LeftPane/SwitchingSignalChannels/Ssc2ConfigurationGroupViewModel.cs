/*
 * Configures the left-pane group for the second switching signal channel. It mirrors the
 * first-channel group and differs only in its title, in the document base type it matches
 * (Ssc2DocViewModelBase) and in passing SscType.Ssc2 to both providers and to the base
 * initialization.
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
    public class Ssc2ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<SELTETORDeviceModelBase>
    {
        public Ssc2ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator,
            ICoreServices coreServices,
            ITeachBoxFactory teachBoxFactory)
            : base(deviceModelManager, helpTipServiceAllocator, coreServices, teachBoxFactory)
        {
        }

        public override string DisplayName => GroupTitles.SwitchingSignalChannel2;

        /// <summary>
        /// Only the document's type decides the match and the item is not consulted, so documents
        /// for the first channel never show this group.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Ssc2DocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The channel is given three times, to each provider and to
            // InitializeGroupComponentsWith, and all three must stay SscType.Ssc2 for the group to
            // describe one channel consistently.
            var parameterProvider = new SscParameterProvider(DeviceModel, SscType.Ssc2);
            var commandProvider = new SscCommandProvider<SELTETORDeviceModelBase>(DeviceModel, SscType.Ssc2);

            // This set is identical to the first channel's, including SwitchModes pointing at
            // HelpIds.SwitchPoints.
            var helpIdSet = new HelpIdSet
            {
                SwitchModes = HelpIds.SwitchPoints,
                Hysteresis = HelpIds.Hysteresis,
                Polarity = HelpIds.Polarity,
                ResponseDelay = HelpIds.ResponseDelay,
                ReleaseDelay = HelpIds.ReleaseDelay,
                MinumumPulseDuration = HelpIds.MinimumPulseDuration
            };

            InitializeGroupComponentsWith(parameterProvider, commandProvider, SscType.Ssc2, helpIdSet);
        }
    }
}
