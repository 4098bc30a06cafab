/*
 * Describes the Ssc2 sensitivity as a plain long device parameter, and supplies a static factory
 * for its builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc
{
    /// <summary>
    /// Derives straight from LongParameterDecoratorBase rather than from an Ssc time filter base.
    /// </summary>
    public class Ssc2SensitivityParameter : LongParameterDecoratorBase, ISsc2SensitivityParameter
    {
        public Ssc2SensitivityParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Read from V_AirTrigger at sub-index 13 and titled Sensitivity, with no unit and no
            // named states.
            return new LongParameterBuilder<Ssc2SensitivityParameter>()
                .WithVariableId("V_AirTrigger")
                .WithSubIndex(13)
                .WithTitle("Sensitivity");
        }
    }
}
