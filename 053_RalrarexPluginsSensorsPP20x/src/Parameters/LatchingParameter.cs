/*
 * Exposes a long device parameter as a two-state choice between non-latching and latching, with no
 * behaviour beyond its base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters
{
    public class LatchingParameter : LongParameterDecoratorBase, ILatchingParameter
    {
        public enum States
        {
            [Description("Non-latching")]
            NonLatching,
            [Description("Latching")]
            Latching
        }

        public LatchingParameter(LongParameter parameter)
            : base(parameter)
        { }

        /// <summary>
        /// Registers the parameter under the device variable Wirebreak_Latch, titled Latching, with
        /// the States enum as its selectable values.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<LatchingParameter>()
                .WithVariableId("Wirebreak_Latch")
                .WithTitle("Latching")
                .WithStates<States>();
    }
}
