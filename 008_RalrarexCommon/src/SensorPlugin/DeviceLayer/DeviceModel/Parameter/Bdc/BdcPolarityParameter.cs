/*
 * Decorates a long parameter as the BDC switching mode, read from sub-index 1 of
 * V_BDC1_Switchpoint. GetBuilder registers two states, raw 0 as Normal and raw 1 as Inverted.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc
{
    public class BdcPolarityParameter : LongParameterDecoratorBase, IBdcPolarityParameter
    {
        public BdcPolarityParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Implicit values make Normal 0, Inverted 1, ActivatedOnClose 2 and ActivatedOnFar 3.
        /// GetBuilder registers only the first two as states.
        /// </summary>
        public enum States
        {
            Normal,
            Inverted,

            // The polarities the Minetro names.
            [Description("Activated on close")]
            ActivatedOnClose,
            [Description("Activated on far")]
            ActivatedOnFar
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each WithState pairs a raw device value with an enum flag. The states are added in
            // ascending order, so no sorting call is needed.
            return new LongParameterBuilder<BdcPolarityParameter>()
                   .WithVariableId("V_BDC1_Switchpoint")
                   .WithSubIndex(1)
                   .WithTitle("Switching mode")
                   .WithState(0, States.Normal)
                   .WithState(1, States.Inverted);
        }
    }
}
