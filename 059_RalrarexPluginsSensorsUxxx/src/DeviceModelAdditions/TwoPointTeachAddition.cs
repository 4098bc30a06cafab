/*
 * Registers the same teach commands, flags and teach state as TeachStatic2PointAddition, but with
 * a single TeachPointOffset parameter in place of the SSC1 and SSC2 pair. AttachCommands calls the
 * base first, then ties TeachSp1Tp1 to its flag and the teach state, and TeachSp1Tp2 to its flag,
 * the teach state and both SetPoint1 parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions
{
    public class TwoPointTeachAddition : DeviceModelAdditionBase
    {
        public override void AttachCommands()
        {
            // Keeps whatever the base class registers, ahead of the two commands added here.
            base.AttachCommands();

            DeviceModel.AttachCommand<TeachSp1Tp1Command>()
                .WithDependentParameter<TeachFlagSp1Tp1Parameter>()
                .WithDependentParameter<TeachStateParameter>();

            DeviceModel.AttachCommand<TeachSp1Tp2Command>()
                .WithDependentParameter<TeachFlagSp1Tp2Parameter>()
                .WithDependentParameter<TeachStateParameter>()
                .WithDependentParameter<Ssc1SetPoint1Parameter>()
                .WithDependentParameter<Ssc2SetPoint1Parameter>();
        }

        public override void AttachParameters()
        {
            DeviceModel.AttachParameter<TeachFlagSp1Tp1Parameter>();
            DeviceModel.AttachParameter<TeachFlagSp1Tp2Parameter>();

            // The one offset parameter is bound to the variable id V_TeachpointOffset.
            DeviceModel.AttachParameter<TeachPointOffsetParameter>()
                .WithVariableId("V_TeachpointOffset");

            // The teach state gets an update interval of 1000 ms, i.e. once per second.
            DeviceModel.AttachParameter<TeachStateParameter>()
                .WithUpdateIntervalMs(1000);
        }
    }
}
