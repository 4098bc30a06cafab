/*
 * Exposes the display passkey as a plain long parameter at sub-index 2 of the access control
 * variable. The passkey enable switch sits at sub-index 1 of that variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    public class DisplayPasskeyParameter : LongParameterDecoratorBase, IDisplayPasskeyParameter
    {
        public DisplayPasskeyParameter(LongParameter parameter) : base(parameter)
        { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // No states, unit or range are set here, so this builder leaves the value open.
            return new LongParameterBuilder<DisplayPasskeyParameter>()
                .WithVariableId("V_Display_Access_Control")
                .WithSubIndex(2)
                .WithTitle("Passkey");
        }
    }
}
