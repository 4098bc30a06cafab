/*
 * Defines a long-typed device parameter for the output current used when the probe is not
 * immersed. The empty interface serves as its typed key, and the class wraps a LongParameter as a
 * decorator. GetBuilder places the value in the analog-output settings variable and gives it a
 * milliampere unit, limits, a scaling factor and a title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="NotImmersedCurrentParameter"/>.
    /// </summary>
    public interface INotImmersedCurrentParameter : ILongParameter
    {
    }

    public class NotImmersedCurrentParameter : LongParameterDecoratorBase, INotImmersedCurrentParameter
    {
        public NotImmersedCurrentParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The limits 2.4 and 23 are fractional even though the parameter holds a long. They
            // are passed to the builder together with the 0.001 factor and the milliampere unit.
            return new LongParameterBuilder<NotImmersedCurrentParameter>()
                .WithVariableId("V_Analog_Output_Settings")
                .WithSubIndex(3)
                .WithUnit(Unit.Milliampere)
                .WithMinLimit(2.4)
                .WithMaxLimit(23)
                .WithFactor(0.001)
                .WithTitle("Not immersed current");
        }
    }
}
