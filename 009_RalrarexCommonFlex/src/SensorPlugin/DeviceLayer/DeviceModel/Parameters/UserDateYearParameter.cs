/*
 * Lets a long device parameter hold the year part of a date by wrapping an existing LongParameter.
 * The date is split over three parameters whose variable ids share the "Configuration Date"
 * prefix. Nothing here limits the value to a valid year.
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

    public class UserDateYearParameter : LongParameterDecoratorBase, IUserDateYearParameter
    {
        /// <summary>
        /// Passes the parameter straight to the base decorator, with no null check of its own.
        /// </summary>
        public UserDateYearParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Returns a new builder on each call with title "Year" and variable id "Configuration Date
        /// Year". The id contains spaces and must match the device variable exactly.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<UserDateYearParameter>()
                .WithTitle("Year")
                .WithVariableId("Configuration Date Year");
        }
    }
}
