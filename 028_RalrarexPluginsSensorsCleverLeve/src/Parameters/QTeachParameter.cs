/*
 * Defines the qTeach device parameter as a long-valued decorator whose raw values map to a
 * two-member States enum. The static builder attaches that enum through WithStates, together with
 * the title, variable id and sub-index.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions.ParameterBuilderExtensions;
using static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions.ParameterWithStatesBuilderExtensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class QTeachParameter : LongParameterDecoratorBase, IQTeachParameter
    {
        public QTeachParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // WithStates<States>() links raw values to the nested enum, and WithSubIndex(0) fixes
            // the sub-index used for this variable id.
            return new LongParameterBuilder<QTeachParameter>()
                .WithTitle("qTeach")
                .WithVariableId("qTeach")
                .WithSubIndex(0)
                .WithStates<States>();
        }

        public enum States
        {
            /// <summary>
            /// The mapping is inverted against the usual boolean reading: a raw 0 reads as Enabled
            /// and a raw 1 as Disabled. Keep this in mind when writing raw values.
            /// </summary>
            Enabled = 0,
            Disabled = 1
        }
    }
}
