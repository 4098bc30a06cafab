/*
 * Binds switch 1's remote-teach setting, a long value, to the shared remote-teach base and its
 * switch-1 interface. The static builder gives the parameter's title, variable id, sub-index and
 * the enum that supplies its named states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch1RemoteTeachParameter : RemoteTeachParameterBase, ISwitch1RemoteTeachParameter
{
    #region Constructors

    public Switch1RemoteTeachParameter(LongParameter parameter) : base(parameter)
    {

    }

    #endregion

    #region Methods

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 0 selects the first field under the "Remote Teach (SW1)" variable. The named
        // values come from the RemoteTeachStates enum as a whole, not from an explicit value list.
        return new LongParameterBuilder<Switch1RemoteTeachParameter>()
            .WithTitle("Remote teach")
            .WithVariableId("Remote Teach (SW1)")
            .WithSubIndex(0)
            .WithStates<RemoteTeachStates>();
    }

    #endregion
}
