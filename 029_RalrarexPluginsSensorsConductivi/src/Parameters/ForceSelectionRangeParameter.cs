/*
 * Declares the forced measuring range as a long parameter wrapping a LongParameter, with raw
 * device values tied to the nested States enum by GetBuilder; no WithState call covers raw values
 * other than 0 to 4.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class ForceSelectionRangeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IForceSelectionRangeParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Raw 0 means Disable and 1 to 4 select Range1 to Range4, so here each raw value equals
        // its enum member's implicit number.
        return new LongParameterBuilder<ForceSelectionRangeParameter>()
                    .WithVariableId("V_Input_Advanced")
                    .WithSubIndex(3)
                    .WithTitle("Force range")
                    .WithState(0, States.Disable)
                    .WithState(1, States.Range1)
                    .WithState(2, States.Range2)
                    .WithState(3, States.Range3)
                    .WithState(4, States.Range4);
    }

    public enum States
    {
        /// <summary>
        /// Unlike the range members, Disable carries no Description attribute.
        /// </summary>
        Disable,
        [Description("Range 1")]
        Range1,
        [Description("Range 2")]
        Range2,
        [Description("Range 3")]
        Range3,
        [Description("Range 4")]
        Range4,
    }
}
