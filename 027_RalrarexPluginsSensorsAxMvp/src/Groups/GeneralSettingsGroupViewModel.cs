/*
 * Builds the general settings group shown with any doc derived from ChartDocViewModelBase. It adds
 * a combo box for the temperature format when the device model has that parameter, and a combo box
 * for the conversion time, which is requested unconditionally.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Bases;
using Ralrarex.Plugins.Sensors.AxMvp.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.AxMvp.Groups
{
    public class GeneralSettingsGroupViewModel : DeviceGroupBaseViewModel<AxMvpDeviceModelBase>
    {
        public GeneralSettingsGroupViewModel(IDeviceModelManager deviceModelManager) 
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.GeneralSettings;


        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Testing against the base type lets every chart-derived doc share this one group, and
            // the item argument is not consulted.
            return doc is ChartDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Without the temperature format parameter only the conversion time combo box is
            // added, so the group holds one or two components.
            if (DeviceModel.HasParameter<ITemperatureFormatParameter>())
            {
                AddComponent<DeviceGroupTextAndComboBoxViewModel>(
                    new DeviceGroupTextAndComboBoxViewModel(
                        DeviceModel.GetParameter<ITemperatureFormatParameter>())
                );
            }

            AddComponent<DeviceGroupTextAndComboBoxViewModel>(
                new DeviceGroupTextAndComboBoxViewModel(
                    DeviceModel.GetParameter<IConversionTimeParameter>())
            );


        }
    }
}
