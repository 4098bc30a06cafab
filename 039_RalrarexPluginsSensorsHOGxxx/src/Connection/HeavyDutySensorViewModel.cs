/*
 * Labels a sensor in the selector list, but only when it is an SdlSensor with an
 * SdlSensorIdentity. In that case it also renames the device through the name service and sets its
 * icons.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Connection
{
    public class HeavyDutySensorViewModel : ItemSelectorIconStringViewModel
    {
        public HeavyDutySensorViewModel(IDevice device, ICoreServices coreServices)
            : base(device, string.Empty, coreServices.ResourceManager)
        {
            // Any other device returns early, so it keeps the empty text passed to the base and
            // its default icons.
            if (device is not SdlSensor { Identity: SdlSensorIdentity identity })
            {
                return;
            }

            Text = $"HeavyDuty Encoder [{identity.Name}]";
            // Renaming through the name service makes the same label appear outside this view
            // model.
            coreServices.NameService.Rename(device, $"HeavyDuty Encoder [{identity.Name}]");
            SetDeviceDisplayIcons("Icon_Master", "Icon_MasterActive", "ConnectivityPlugin");
        }
    }
}
