using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions
{
    /// <summary>
    /// The teach point offset of the UF300 models, a distance scaled like the set points.
    /// </summary>
    public class UF300TeachOffsetAddition : DeviceModelAdditionBase
    {
        public override void AttachParameters()
        {
            AttachParameter<TeachPointOffsetParameter>()
                .WithVariableId("V_TeachpointOffset")
                .WithFactor(UF300DeviceModelBase.DistanceFactor)
                .WithUnit(UF300DeviceModelBase.DistanceUnit);
        }
    }
}
