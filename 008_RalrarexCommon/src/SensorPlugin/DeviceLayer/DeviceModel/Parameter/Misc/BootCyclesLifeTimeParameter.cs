/*
 * Exposes the device's lifetime boot-cycle count as a long parameter from V_Bootcycles at
 * sub-index 2. GetBuilder configures the builder, and the constructor wraps the built parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class BootCyclesLifeTimeParameter : LongParameterDecoratorBase ,IBootCyclesLifeTimeParameter
    {
        public BootCyclesLifeTimeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // No update interval is set, unlike the temperature and voltage readings, which poll
            // every 1000 or 2000 ms.
            var builder = new LongParameterBuilder<BootCyclesLifeTimeParameter>()
            {
                Id = "V_Bootcycles",
                SubIndex = 2,
                Title = "Lifetime boot cycles",
            };                        
            return builder;
        }
    }
}
