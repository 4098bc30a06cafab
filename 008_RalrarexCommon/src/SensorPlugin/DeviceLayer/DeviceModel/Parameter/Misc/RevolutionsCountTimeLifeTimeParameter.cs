/*
 * Exposes sub-index 3 of V_RevolutionCount as a long parameter that is refreshed periodically.
 * Apart from the builder, the class only hands the wrapped parameter to its decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class RevolutionsCountTimeLifeTimeParameter : LongParameterDecoratorBase,
        IRevolutionsCountTimeLifeTimeParameter
    {
        public RevolutionsCountTimeLifeTimeParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // An update interval of 1000 ms asks for a new value once per second. No title or unit
            // is set here, unlike most of the neighbouring builders.
            return new LongParameterBuilder<RevolutionsCountTimeLifeTimeParameter>()
                .WithVariableId("V_RevolutionCount")
                .WithSubIndex(3)
                .WithUpdateIntervalMs(1000);
        }
    }
}
