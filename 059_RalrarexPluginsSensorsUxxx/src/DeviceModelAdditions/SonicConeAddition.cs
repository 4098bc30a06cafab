/*
 * Adds only the sonic cone parameter to the device model; the alias fixes SonicConeParameter to
 * the Parameter.Misc type even though Implementations.Misc is also imported.
 */
using SonicConeParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.SonicConeParameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions
{
    public class SonicConeAddition : DeviceModelAdditionBase
    {
        public override void AttachParameters()
        {
            AttachParameter<SonicConeParameter>();
        }
    }
}
