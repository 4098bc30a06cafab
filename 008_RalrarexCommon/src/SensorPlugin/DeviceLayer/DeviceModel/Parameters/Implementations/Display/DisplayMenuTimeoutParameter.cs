/*
 * Exposes the display menu timeout as a long parameter on the menu settings variable, tagged with
 * minutes as its unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    public class DisplayMenuTimeoutParameter : LongParameterDecoratorBase, IDisplayMenuTimeoutParameter
    {
        public DisplayMenuTimeoutParameter(LongParameter parameter) : base(parameter)
        { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Unit.Minute comes from Ralrarex.Common.Utils. No states are registered, so this
            // builder does not restrict the value to a list.
            return new LongParameterBuilder<DisplayMenuTimeoutParameter>()
                .WithVariableId("V_Display_Menu_Settings")
                .WithSubIndex(3)
                .WithUnit(Unit.Minute)
                .WithTitle("Display menu timeout");
        }
    }
}
