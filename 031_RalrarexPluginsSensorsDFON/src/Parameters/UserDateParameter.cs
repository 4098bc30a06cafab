/*
 * Wraps the "UserDate" variable as a long parameter. Its marker interface, IUserDateParameter, has
 * no members and lets the parameter be told apart by type.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;


namespace Ralrarex.Plugins.Sensors.DFON.Parameters
{
    public interface IUserDateParameter : ILongParameter
    {
    }

    public class UserDateParameter : LongParameterDecoratorBase, IUserDateParameter
    {
        public UserDateParameter(LongParameter parameter) : base(parameter) { }

        /// <summary>
        /// The title equals the variable id. No states are set, and nothing here turns the long
        /// into a date.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
                new LongParameterBuilder<UserDateParameter>()
                    .WithVariableId("UserDate")
                    .WithTitle("UserDate");
    }
}
