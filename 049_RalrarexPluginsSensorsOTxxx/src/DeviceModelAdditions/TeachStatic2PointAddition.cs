/*
 * Attaches the four two-point static teach result flags to the device model, using the base
 * class's AttachParameter. Both set-point-1 flags read V_SSP_TeachResult.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Plugins.Sensors.OTxxx.DeviceModelAdditions;

public class TeachStatic2PointAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<TeachFlagSp1Tp1Parameter>()
            .WithVariableId("V_SSP_TeachResult");

        AttachParameter<TeachFlagSp1Tp2Parameter>()
            .WithVariableId("V_SSP_TeachResult");

        // In this class, the set point 2 flags are attached without a variable id.
        AttachParameter<TeachFlagSp2Tp1Parameter>();
        AttachParameter<TeachFlagSp2Tp2Parameter>();
    }
}
