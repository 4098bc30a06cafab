/*
 * Exposes the same variable and sub-index as ResistorRange1009Parameter under the same
 * IResistorRangeParameter interface, but accepts only the raw values 1 to 3.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class ResistorRangeParameter : LongParameterDecoratorBase, IResistorRangeParameter
    {
        public ResistorRangeParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The raw values start at 1, but the enum members number 0, 1 and 2 by default, so raw 2
        /// reaches Two only through this mapping. Casting 2 to States gives Three instead.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<ResistorRangeParameter>()
            .WithVariableId("V_Adjustment_parameter")
            .WithSubIndex(11)
            .WithTitle("Resistor range")
            .WithState(1, States.One)
            .WithState(2, States.Two)
            .WithState(3, States.Three);


        public enum States
        {
            [Description("1")] One,
            [Description("2")] Two,
            [Description("3")] Three
        }
    }
}
