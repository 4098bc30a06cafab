/*
 * Exposes the process value entry of the device variable V_TaringSettings as a long parameter. The
 * constructor only hands the wrapped LongParameter to the decorator base, and GetBuilder says
 * where the value lives and how it is labelled.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class ProcessValueSensitivityParameter : LongParameterDecoratorBase,
        IProcessValueSensitivityParameter
    {
        public ProcessValueSensitivityParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The builder is filled through an object initializer rather than the fluent With
            // methods. Sub-index 4 selects the entry, and the unit makes the value read in parts
            // per thousand.
            return new LongParameterBuilder<ProcessValueSensitivityParameter>
            {
                Id = "V_TaringSettings",
                SubIndex = 4,
                Title = "Process value",
                Unit = Unit.PartsPerThousand
            };
        }
    }
}
