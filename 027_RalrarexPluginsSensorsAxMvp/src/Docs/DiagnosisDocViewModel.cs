/*
 * Defines the diagnosis document: it attaches to a DevicePage, sorts at index 3 among its
 * siblings, and takes its title from DocTitles.Diagnosis. On initialization it builds one detailed
 * device status component.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Plugins.Sensors.AxMvp.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.DetailedDeviceStatus;

namespace Ralrarex.Plugins.Sensors.AxMvp.Docs
{
    public class DiagnosisDocViewModel : DeviceDocBaseViewModel<AxMvpDeviceModelBase>
    {
        public DiagnosisDocViewModel(IDeviceModelManager deviceModelManager) 
            : base(deviceModelManager)
        {
        }

        public override int SortingIndex { get; } = 3;

        public override string DisplayName => DocTitles.Diagnosis;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is DevicePage;
        }

        protected override void InitializeDeviceDocComponents()
        {
            // The status component is given the IDetailedDeviceStateParameter from the current
            // DeviceModel, and this doc adds no other component.
            AddDeviceDocComponent<DetailedDeviceStatusViewModel>(new DetailedDeviceStatusViewModel(DeviceModel.GetParameter<IDetailedDeviceStateParameter>()));
        }
    }
}
