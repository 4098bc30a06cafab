/*
 * Configures the group for switching signal channel 4, delegating control building to
 * SscConfigurationGroupBaseViewModel. A parameter provider and a command provider are created for
 * DeviceModel with SscType.Ssc4. Together with the shared Uxxx help ids they go to
 * InitializeGroupComponentsWith. IsGroupAssociatedWith restricts the group to Ssc4DocViewModelBase
 * documents and ignores the item.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents.TeachBox;
using Ralrarex.Visuals.SensorPlugin.TeachBox;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.TeachBox.HintTexts;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.LeftPane.SwitchingSignalChannels
{
    /// <summary>
    /// Inherits SortingIndex from the base class, since none is declared here.
    /// </summary>
    public class Ssc4ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<UxxxDeviceModelBase>
    {
        #region Constructors
        /// <summary>
        /// Here the parameter order matches the base call, unlike the channel 1 and 2 constructors.
        /// </summary>
        public Ssc4ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator, ICoreServices coreServices, ITeachBoxFactory teachBoxFactory)
            : base(deviceModelManager, helpTipServiceAllocator, coreServices, teachBoxFactory)
        {
        }
        #endregion

        #region Non-public overrides
        protected override void InitializeDeviceGroupComponents()
        {
            // Both providers and the InitializeGroupComponentsWith call use SscType.Ssc4. A
            // mismatch would pair one channel's parameters with another's commands.
            var parameterProvider = new SscParameterProvider(DeviceModel, SscType.Ssc4);
            var commandProvider = new SscCommandProvider<UxxxDeviceModelBase>(DeviceModel, SscType.Ssc4);

            // Same four help ids as the other Uxxx channel groups; Reflector is left unset, as in
            // channel 2.
            var helpIdSet = new SscConfiguration.HelpIdSet
            {
                SwitchModes = "Uxxx.SwitchingModes",
                Hysteresis = "Uxxx.Hysteresis",
                Polarity = "Uxxx.Polarity",
                TimeFilter = "Uxxx.TimeFilter"
            };

            // Passes null as the final argument, like the channel 1 and 2 groups.
            InitializeGroupComponentsWith(parameterProvider, commandProvider, SscType.Ssc4, helpIdSet, null);
        }

        #endregion

        #region Public overrides
        public override string DisplayName => GroupTitles.SwitchingSignalChannel4;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item is never read, so association depends only on the document being an
            // Ssc4DocViewModelBase.
            return doc is Docs.Bases.SwitchingSignalChannels.Ssc4DocViewModelBase;
        }
        #endregion
    }
}
