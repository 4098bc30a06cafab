/*
 * Lets a long device parameter hold the month part of a date by wrapping an existing
 * LongParameter. The date is split over three parameters whose variable ids share the
 * "Configuration Date" prefix. Nothing here limits the value to a valid month.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

    public class UserDateMonthParameter : LongParameterDecoratorBase, IUserDateMonthParameter
    {
        /// <summary>
        /// Passes the parameter straight to the base decorator, with no null check of its own.
        /// </summary>
        public UserDateMonthParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Returns a new builder on each call with title "Month" and variable id "Configuration
        /// Date Month". The id contains spaces and must match the device variable exactly.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<UserDateMonthParameter>()
                .WithTitle("Month")
                .WithVariableId("Configuration Date Month");
        }
    }
}
