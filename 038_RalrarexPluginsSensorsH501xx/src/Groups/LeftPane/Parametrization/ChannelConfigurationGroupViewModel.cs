/*
 * Builds the channel configuration group for the left pane, which is paired only with channel
 * configuration documents. InitializeDeviceGroupComponents fills it with eight sections labelled
 * X0 to X7, added in that order. Each section holds a text-and-combo-box row for one channel
 * parameter and, when the device model supplies it, a second row for the next numbered parameter.
 * The device model is reached through the base class, which receives the device model manager from
 * the constructor.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Channel;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.H501xx.Groups.LeftPane.Parametrization
{
    /// <summary>
    /// The generic argument fixes the device model type, so the DeviceModel queries below run
    /// against an H501xx model.
    /// </summary>
    public class ChannelConfigurationGroupViewModel : DeviceGroupBaseViewModel<H501xxDeviceModelBase>
    {
        public ChannelConfigurationGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.ChannelConfiguration;

        /// <summary>
        /// Set to 1 here, against 0 in the general settings group, so the two groups have a fixed
        /// order relative to each other.
        /// </summary>
        public override int SortingIndex => 1;

        /// <summary>
        /// Only the document's type decides the match; the item argument is not consulted.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is ChannelConfigurationDocViewModelBase;
        }

        /// <summary>
        /// The pairs follow one pattern: section Xn takes parameters 2n+1 and 2n+2. For example, X3
        /// takes parameters 7 and 8.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            // The same groupSX variable is reassigned for each new section, so each AddComponent
            // call lands in the section added just before it.
            var groupSX = AddSection(new DeviceGroupSectionViewModel("X0"));
            // The first parameter of each pair is requested without a HasParameter check, so every
            // device model shown in this group is expected to provide it.
            groupSX.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DioChannelConfigurationParameter1>()));
            // The second row is optional. On a model without parameter 2, section X0 shows a
            // single combo box row, and the layout of the other sections is unchanged.
            if (DeviceModel.HasParameter<DioChannelConfigurationParameter2>())
            {
                groupSX.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DioChannelConfigurationParameter2>()));
            }

            groupSX = AddSection(new DeviceGroupSectionViewModel("X1"));
            groupSX.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DioChannelConfigurationParameter3>()));
            if (DeviceModel.HasParameter<DioChannelConfigurationParameter4>())
            {
                groupSX.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DioChannelConfigurationParameter4>()));
            }

            groupSX = AddSection(new DeviceGroupSectionViewModel("X2"));
            groupSX.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DioChannelConfigurationParameter5>()));
            if (DeviceModel.HasParameter<DioChannelConfigurationParameter6>())
            {
                groupSX.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DioChannelConfigurationParameter6>()));
            }

            groupSX = AddSection(new DeviceGroupSectionViewModel("X3"));
            groupSX.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DioChannelConfigurationParameter7>()));
            if (DeviceModel.HasParameter<DioChannelConfigurationParameter8>())
            {
                groupSX.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DioChannelConfigurationParameter8>()));
            }

            groupSX = AddSection(new DeviceGroupSectionViewModel("X4"));
            groupSX.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DioChannelConfigurationParameter9>()));
            if (DeviceModel.HasParameter<DioChannelConfigurationParameter10>())
            {
                groupSX.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DioChannelConfigurationParameter10>()));
            }

            groupSX = AddSection(new DeviceGroupSectionViewModel("X5"));
            groupSX.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DioChannelConfigurationParameter11>()));
            if (DeviceModel.HasParameter<DioChannelConfigurationParameter12>())
            {
                groupSX.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DioChannelConfigurationParameter12>()));
            }

            groupSX = AddSection(new DeviceGroupSectionViewModel("X6"));
            groupSX.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DioChannelConfigurationParameter13>()));
            if (DeviceModel.HasParameter<DioChannelConfigurationParameter14>())
            {
                groupSX.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DioChannelConfigurationParameter14>()));
            }

            // This is the last section. A model lacking parameter 16 ends the group with a single
            // row under X7.
            groupSX = AddSection(new DeviceGroupSectionViewModel("X7"));
            groupSX.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DioChannelConfigurationParameter15>()));
            if (DeviceModel.HasParameter<DioChannelConfigurationParameter16>())
            {
                groupSX.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DioChannelConfigurationParameter16>()));
            }
        }
    }
}
