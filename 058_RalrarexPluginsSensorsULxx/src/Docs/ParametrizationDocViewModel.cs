using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.ULxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.ULxx.Docs
{
    /// <summary>
    /// The parametrization document of the ULxx device page; the groups beside it show the device's settings
    /// (it holds no components of its own).
    /// </summary>
    public class ParametrizationDocViewModel : DeviceDocBaseViewModel<ULxxDeviceModel101015>
    {
        public ParametrizationDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) => DisplayName = DocTitles.Parametrization;

        public override int SortingIndex => 1;

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;

        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
