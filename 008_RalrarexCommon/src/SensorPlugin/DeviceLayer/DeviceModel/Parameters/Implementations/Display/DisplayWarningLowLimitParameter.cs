/*
 * Defines the float parameter for the display's warning low limit. It wraps a FloatParameter
 * through the decorator base, and GetBuilder describes where the value is addressed and how it is
 * formatted and titled.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

    public class DisplayWarningLowLimitParameter :
        FloatParameterDecoratorBase,
        IDisplayWarningLowLimitParameter
    {
        public DisplayWarningLowLimitParameter(FloatParameter parameter) : base(parameter)
        {
        }
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Uses sub-index 2 of the variable it shares with the warning high limit (sub-index
            // 3), so the two sub-indexes have to stay distinct for the limits to address different
            // values.
            return new FloatParameterBuilder<DisplayWarningLowLimitParameter>()
                .WithVariableId("V_Display_Warning_Indication")
                .WithSubIndex(2)
                .WithNumberFormat(Ralrarex.Common.Utils.NumberFormat.General)
                .WithTitle("Warning low limit");
        }
    }
}
