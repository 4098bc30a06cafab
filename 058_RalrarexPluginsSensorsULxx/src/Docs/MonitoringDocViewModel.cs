using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.ULxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.ULxx.Docs
{
    /// <summary>
    /// The monitoring document of the ULxx device page; the groups beside it show the device's signals and states
    /// (it holds no components of its own).
    /// </summary>
    public class MonitoringDocViewModel : DeviceDocBaseViewModel<ULxxDeviceModel101015>
    {
        public MonitoringDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) => DisplayName = DocTitles.Monitoring;

        public override int SortingIndex => 0;

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;

        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
