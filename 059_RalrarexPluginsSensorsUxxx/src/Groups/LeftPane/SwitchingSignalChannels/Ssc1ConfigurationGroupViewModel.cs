/*
 * Configures the group for switching signal channel 1 by handing all component building to
 * SscConfigurationGroupBaseViewModel. It creates a parameter provider and a command provider, both
 * bound to the base's DeviceModel and to SscType.Ssc1. It also fills a set of Uxxx help ids, then
 * passes everything to InitializeGroupComponentsWith. IsGroupAssociatedWith shows the group only
 * for Ssc1 documents.
 */
using System;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents.TeachBox;
using Ralrarex.Visuals.SensorPlugin.TeachBox;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.TeachBox.HintTexts;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.LeftPane.SwitchingSignalChannels
{
    /// <summary>
    /// SortingIndex is not overridden here, so the base class value applies.
    /// </summary>
    public class Ssc1ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<UxxxDeviceModelBase>
    {
        #region Constructors
        /// <summary>
        /// The constructor takes coreServices before helpTipServiceAllocator but passes them to the
        /// base in the reverse order.
        /// </summary>
        public Ssc1ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IHelpTipServiceAllocator helpTipServiceAllocator, ITeachBoxFactory teachBoxFactory)
            : base(deviceModelManager, helpTipServiceAllocator, coreServices, teachBoxFactory)
        {
        }
        #endregion

        #region Non-public overrides
        protected override void InitializeDeviceGroupComponents()
        {
            // The providers and the InitializeGroupComponentsWith call all name SscType.Ssc1.
            // Retargeting the group to another channel means changing all three.
            var parameterProvider = new SscParameterProvider(DeviceModel, SscType.Ssc1);
            var commandProvider = new SscCommandProvider<UxxxDeviceModelBase>(DeviceModel, SscType.Ssc1);

            // Uses the same four Uxxx help ids as the channel 2 and 4 groups. This set also
            // assigns Reflector explicitly, which the other two do not.
            var helpIdSet = new SscConfiguration.HelpIdSet
            {
                SwitchModes = "Uxxx.SwitchingModes",
                Hysteresis = "Uxxx.Hysteresis",
                Polarity = "Uxxx.Polarity",
                TimeFilter = "Uxxx.TimeFilter",
                Reflector = String.Empty
            };

            // The last argument is passed as null, as in the other Uxxx channel groups.
            InitializeGroupComponentsWith(parameterProvider, commandProvider, SscType.Ssc1, helpIdSet, null);
        }
        #endregion

        #region Public overrides
        public override string DisplayName => GroupTitles.SwitchingSignalChannel1;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Only the document type matters here; the item, even null, is not examined.
            return doc is Docs.Bases.SwitchingSignalChannels.Ssc1DocViewModelBase;
        }
        #endregion
    }
}
