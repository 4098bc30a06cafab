/*
 * Wraps the long device variable "UserLinTableUpdateStatus" in a decorator. It also supplies a
 * builder that registers the variable under that id and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    public class LinTableUpdateStatusParameter : LongParameterDecoratorBase
    {
        public LinTableUpdateStatusParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static new IDeviceParameterBuilder GetBuilder()
        {
            // The builder asks for hexadecimal number formatting and sets no min or max limit,
            // unlike the poll address and URV builders.
            return new LongParameterBuilder<LinTableUpdateStatusParameter>()
                .WithVariableId("UserLinTableUpdateStatus")
                .WithTitle("UserLinTableUpdateStatus")
                .WithNumberFormat(NumberFormat.HexaDecimal);
        }
    }
}
