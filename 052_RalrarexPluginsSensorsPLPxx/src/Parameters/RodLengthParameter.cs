/*
 * Defines a long-typed device parameter for the rod length, read from the device descriptor
 * variable. The empty interface serves as its typed key, and the class wraps a LongParameter as a
 * decorator. The static GetBuilder only records where the value sits and its title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="RodLengthParameter"/>.
    /// </summary>
    public interface IRodLengthParameter : ILongParameter
    {
    }

    public class RodLengthParameter : LongParameterDecoratorBase, IRodLengthParameter
    {
        public RodLengthParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Only the address (sub-index 2 of V_Device_Descriptor) and the title are configured.
            // No unit, limits, factor or states are given.
            return new LongParameterBuilder<RodLengthParameter>()
                .WithVariableId("V_Device_Descriptor")
                .WithSubIndex(2)
                .WithTitle("Length");
        }
    }
}
