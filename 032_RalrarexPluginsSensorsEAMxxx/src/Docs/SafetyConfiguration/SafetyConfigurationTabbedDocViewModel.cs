/*
 * Defines the CAN safety tab document for a device, titled from the shared doc titles and placed
 * at sort index 3. It is shown only when the item is a DevicePage and the model is a sensor whose
 * device model carries a SafetyValidationAddition.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.EAMxxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
namespace Ralrarex.Plugins.Sensors.EAMxxx.Docs.SafetyConfiguration
{
    public sealed class SafetyConfigurationTabbedDocViewModel : Visuals.SensorPlugin.Docs.TabbedDeviceDocViewModelBase<IEAMxxxDeviceModelBase>, Ralrarex.Common.PluginInterfaces.IDependOnItemAndModel
    {
        private readonly IDeviceModelManager _deviceModelManager;
        public SafetyConfigurationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            _deviceModelManager = deviceModelManager;
            base.DisplayName = Visuals.SensorPlugin.Docs.DocTitles.CanSafety;
        }

        /// <inheritdoc />
        public override int SortingIndex => 3;

        /// <inheritdoc />
        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            if (itemModel is ISensor sensor)
            {
                var deviceModel = _deviceModelManager.GetDeviceModelFor(sensor);
                if (item is DevicePage)
                {
                    // Comparing with true makes a missing device model count as not associated.
                    return deviceModel?.HasAddition<SafetyValidationAddition>() == true;
                }
            }

            // Models that are not sensors, and items other than a DevicePage, never get this
            // document.
            return false;
        }
    }
}
