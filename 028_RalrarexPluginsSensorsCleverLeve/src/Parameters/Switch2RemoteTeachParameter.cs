/*
 * Describes switch 2's remote-teach parameter. The constructor passes the long parameter to the
 * remote-teach base, and GetBuilder returns a builder with title, variable id, sub-index 0 and a
 * state set.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2RemoteTeachParameter : RemoteTeachParameterBase, ISwitch2RemoteTeachParameter
{
    public Switch2RemoteTeachParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The state set is given as the RemoteTeachStates type argument, not as an inline
        // DeviceState array like the overlay-function builders use.
        return new LongParameterBuilder<Switch2RemoteTeachParameter>()
            .WithTitle("Remote teach")
            .WithVariableId("Remote Teach (SW2)")
            .WithSubIndex(0)
            .WithStates<RemoteTeachStates>();
    }
}
