/*
 * Adds the blue LED mode parameter to the device model, with no further settings or commands.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions
{
    public class BlueLedAddition : DeviceModelAdditionBase
    {
        public override void AttachParameters()
        {
            AttachParameter<BlueLedModeParameter>();
        }
    }
}
