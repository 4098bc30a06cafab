/*
 * Declares a long-valued high-edge parameter with device states. It sits at sub-index 2 of
 * V_3PointGraph and is expressed as a percentage.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
    public interface IHighEdgeParameter : ILongParameter, IHaveDeviceStates
    {
    }

    public class HighEdgeParameter : LongParameterDecoratorBase, IHighEdgeParameter
    {
        public HighEdgeParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Refreshes every 2000 ms, twice the 1000 ms interval of the measurement parameters.
            // No number format is set, and the long value type means percentages are whole
            // numbers.
            return new LongParameterBuilder<HighEdgeParameter>()
                .WithVariableId("V_3PointGraph")
                .WithSubIndex(2)
                .WithTitle("High edge")
                .WithUnit(Unit.Percentage)
                .WithUpdateIntervalMs(2000);
        }
    }
}
