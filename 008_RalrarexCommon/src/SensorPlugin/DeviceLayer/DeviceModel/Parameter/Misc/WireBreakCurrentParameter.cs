/*
 * Wraps sub-index 3 of V_Wire_Break_Detect as a long current in milliamperes; the fluent builder
 * chain sets the variable, sub-index, title and unit, and the decorator adds no behaviour.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Wire
{
    public class WireBreakCurrentParameter : LongParameterDecoratorBase, IWireBreakCurrentParameter
    {
        public WireBreakCurrentParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The enable setting for wire break detection is sub-index 4 of this variable and is
            // handled by a separate parameter.
            return new LongParameterBuilder<WireBreakCurrentParameter>()
                   .WithVariableId("V_Wire_Break_Detect")
                   .WithSubIndex(3)
                   .WithTitle("Wire break current")
                   .WithUnit(Unit.Milliampere);
        }
    }
}
