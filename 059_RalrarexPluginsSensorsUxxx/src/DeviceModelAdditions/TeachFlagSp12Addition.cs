/*
 * Adds the TeachFlagSp1 and TeachFlagSp2 parameters to the device model as they are, with no
 * factor, unit, limits or dependents set.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions
{
    public class TeachFlagSp12Addition : DeviceModelAdditionBase
    {
        public override void AttachParameters()
        {
            DeviceModel.AttachParameter<TeachFlagSp1Parameter>();
            DeviceModel.AttachParameter<TeachFlagSp2Parameter>();
        }
    }
}
