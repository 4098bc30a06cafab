/*
 * Builds the general settings group, which is paired only with general settings documents. It has
 * one "Module configuration" section: two text box rows for module identification and user serial
 * number, followed by a toggle switch for the L+ current limit. Each row is bound to a parameter
 * looked up in the device model by its interface type.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ModuleConfiguration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.H501xx.Groups.LeftPane.Parametrization
{
    public class GeneralSettingsGroupViewModel : DeviceGroupBaseViewModel<H501xxDeviceModelBase>
    {
        public GeneralSettingsGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.GeneralSettings;

        public override int SortingIndex => 0;

        /// <summary>
        /// Matches on document type alone and ignores the item.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return (doc is GeneralSettingsDocViewModelBase);
        }

        protected override void InitializeDeviceGroupComponents()
        {
            var ModuleConfigurationGroup = AddSection(new DeviceGroupSectionViewModel("Module configuration"));
            ModuleConfigurationGroup.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IModuleIdentificationParameter>()));
            ModuleConfigurationGroup.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IUserSerialNumberParameter>()));
            // Unlike the two text box rows, this row passes its label text explicitly, next to the
            // parameter.
            ModuleConfigurationGroup.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel("L+ current limit", DeviceModel.GetParameter<ICurrentLimitParameter>()));
        }
    }
}
