/*
 * Declares a long-valued device parameter for the housing material. Its raw number maps to one of
 * the enum states below, each shown by its Description text. GetBuilder registers that state list
 * together with the variable ID and title.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class HousingMaterialParameter: LongParameterDecoratorBase
{
    public HousingMaterialParameter(LongParameter parameter) : base(parameter)
    {
    }

    public enum States
    {
        [Description("Stainless steel 1,4301, AISI 304")]
        State0 = 0x00,

        [Description("Stainless steel 1,4404, AISI 316L")]
        State1 = 0x01,

        [Description("Stainless steel 1,4571, AISI 316 Ti")]
        State2 = 0x02,

        [Description("Stainless steel 1.4539 (for seawater application), AISI 904L")]
        State3 = 0x03,

        [Description("Hastelloy-C 276")]
        State4 = 0x04,

        /// <summary>
        /// The values run 0x00 to 0x04 and then jump to 0xFF, so raw values 5 to 254 match no
        /// state.
        /// </summary>
        [Description("Others")]
        State5 = 0xFF,
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<HousingMaterialParameter>()
            .WithVariableId("Housing material")
            .WithTitle("Housing material")
            .WithStates<States>();
    }
}
