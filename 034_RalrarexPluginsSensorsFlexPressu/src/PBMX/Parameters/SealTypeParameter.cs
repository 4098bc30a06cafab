/*
 * Wraps the long device value for the seal type and labels each raw code with a seal material
 * through the States enum. The enum is passed to WithStates, so those labels describe the value
 * that is read.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class SealTypeParameter : LongParameterDecoratorBase
{
    public SealTypeParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Codes 0 to 7 are contiguous, but "Others" is 255 and not 8. The member names carry only a
    /// running index, so the Description text is the only hint of the material.
    /// </summary>
    public enum States
    {
        [Description("Without")] State0 = 0,
        [Description("NBR")] State1 = 1,
        [Description("EPDM (FDA/3-A)")] State2 = 2,
        [Description("FKM (Viton®)")] State3 = 3,
        [Description("FFKM (Chemraz®)")] State4 = 4,
        [Description("CR")] State5 = 5,
        [Description("FVMQ (Fluorosilicone)")] State6 = 6,
        [Description("EPDM (EHEDG compatible)")] State7 = 7,
        [Description("Others")] State8 = 255,
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SealTypeParameter>()
            .WithVariableId("Seal type")
            .WithTitle("Seal type")
            .WithStates<States>();
    }
}
