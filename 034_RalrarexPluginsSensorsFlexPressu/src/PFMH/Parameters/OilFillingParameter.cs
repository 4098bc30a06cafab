/*
 * Wraps the long device variable "Oil filling/coating" and builds it with the same text as title.
 * Its values are limited to the named states of the nested enum.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    public class OilFillingParameter : LongParameterDecoratorBase
    {
        public OilFillingParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Raw value 1 means SiliconOil and 2 means FdaOil. Each Description attribute holds the
        /// display label, and no state is defined for 0.
        /// </summary>
        public enum States
        {
            [Description("Silicon oil")]
            SiliconOil = 1,
            [Description("FDA approved white oil")]
            FdaOil = 2
        }

        public static new IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<OilFillingParameter>()
                .WithVariableId("Oil filling/coating")
                .WithTitle("Oil filling/coating")
                .WithStates<States>();
        }
    }
}
