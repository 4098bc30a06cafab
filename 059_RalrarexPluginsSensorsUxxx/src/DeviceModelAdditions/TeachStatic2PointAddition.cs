/*
 * Registers the TeachSp1Tp1 and TeachSp1Tp2 commands together with the flags, offsets and teach
 * state they list as dependents. AttachParameters adds both flags, offset parameters for SSC1 and
 * SSC2 on one shared variable id, and a teach state with a fixed update interval. AttachCommands
 * runs the base registration first, then links each command to its own flag and the teach state;
 * only the second command also lists the SSC1 and SSC2 SetPoint1 parameters.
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
    public class TeachStatic2PointAddition : DeviceModelAdditionBase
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

            // Both offset parameters get the same variable id V_TeachpointOffset, so a change to
            // that id has to be made on both.
            DeviceModel.AttachParameter<Ssc1TeachPointOffsetParameter>()
                .WithVariableId("V_TeachpointOffset");

            DeviceModel.AttachParameter<Ssc2TeachPointOffsetParameter>()
                .WithVariableId("V_TeachpointOffset");

            // An update interval of 1000 ms, i.e. once per second.
            DeviceModel.AttachParameter<TeachStateParameter>()
                .WithUpdateIntervalMs(1000);
        }
    }
}
