/*
 * Defines a long-typed device parameter for the mounting position. The empty interface serves as
 * its typed key, and the class wraps a LongParameter as a decorator. GetBuilder places the value
 * at a sub-index of the operation-modes variable and binds it to the nested States enum, which
 * names the two allowed raw values.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="MountingPositionParameter"/>.
    /// </summary>
    public interface IMountingPositionParameter : ILongParameter
    {
    }

    public class MountingPositionParameter : LongParameterDecoratorBase, IMountingPositionParameter
    {
        public MountingPositionParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // No limits are set here. WithStates receives the nested enum as its type argument,
            // which ties each raw long to a named position.
            return new LongParameterBuilder<MountingPositionParameter>()
                .WithVariableId("V_Operation_Modes")
                .WithSubIndex(6)
                .WithTitle("Mounting position").WithStates<States>();
        }

        // Available states (for Enum fields)
        public enum States
        {
            /// <summary>
            /// The raw values run opposite to the declaration order: Top is 1 and Bottom is 0, so a
            /// stored 0 reads as Bottom.
            /// </summary>
            Top = 1,

            Bottom = 0
        }
    }
}
