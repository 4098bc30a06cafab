/*
 * Defines the diagnosis document for O500 device models, shown under a DevicePage with sorting
 * index 2. Its only component is a detailed device status view bound to the model's detailed
 * device state parameter.
 */
using Ralrarex.Plugins.Sensors.O500.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.DetailedDeviceStatus;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;

namespace Ralrarex.Plugins.Sensors.O500.Docs
{
    public class DiagnosisDocViewModel : DeviceDocBaseViewModel<O500DeviceModelBase>
    {
        public DiagnosisDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.Diagnosis;
        }

        public override int SortingIndex => 2;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is DevicePage;
        }

        protected override void InitializeDeviceDocComponents()
        {
            // The status view is built from the model's IDetailedDeviceStateParameter; unlike the
            // signal processing group, no HasParameter check guards this lookup.
            AddDeviceDocComponent(new DetailedDeviceStatusViewModel(DeviceModel.GetParameter<IDetailedDeviceStateParameter>()));
        }
    }
}
