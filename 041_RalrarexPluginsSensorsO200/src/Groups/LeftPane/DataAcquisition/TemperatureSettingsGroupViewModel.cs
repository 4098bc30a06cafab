/*
 * Builds the temperature settings group for data acquisition documents of O200 device models. It
 * holds a single "Unit selection" section with radio buttons bound to the device model's
 * temperature unit parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.PropertyProviding;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

namespace Ralrarex.Plugins.Sensors.O200.Groups.LeftPane.DataAcquisition
{
    public class TemperatureSettingsGroupViewModel : DeviceGroupBaseViewModel<O200DeviceModelBase>
    {
        public TemperatureSettingsGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        [Localizable(false)]
        public override string DisplayName => GroupTitles.TemperatureSettings;

        /// <summary>
        /// 2, placing it after the measurement data channel group's 0 for the same document type.
        /// </summary>
        public override int SortingIndex => 2;

        /// <summary>
        /// Only the document type decides; the item argument is unused.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DataAcquisitionDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            var unitSelectionSection = AddSection(new DeviceGroupSectionViewModel("Unit selection"));

            // The parameter is fetched by its interface type, with no attached check first.
            var unitSelection = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<ITemperatureUnitParameter>());
            unitSelectionSection.AddComponent(unitSelection);
        }
    }
}
