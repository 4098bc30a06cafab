/*
 * Exposes sub-index 3 of the tarings-count variable as a typed long parameter titled "Lifetime
 * tarings", wrapping the LongParameter through the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class NumberOfTaringsLifeTimeParameter : LongParameterDecoratorBase, INumberOfTaringsLifeTimeParameter
    {
        public NumberOfTaringsLifeTimeParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// VariableIdentifier resolves unqualified because this namespace nests inside the one that
        /// declares it. Unlike most siblings, no update interval or unit is set.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<NumberOfTaringsLifeTimeParameter>()
            {
                Id = VariableIdentifier.V_NumberTarings,
                SubIndex = 3,
                Title = "Lifetime tarings"
            };
    }
}
