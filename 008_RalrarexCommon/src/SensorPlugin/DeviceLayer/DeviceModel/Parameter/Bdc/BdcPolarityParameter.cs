using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc
{
    /// <summary>
    /// Switching polarity, stored at sub-index 1 of the switch point variable.
    /// </summary>
    public class BdcPolarityParameter : StateParameterDecoratorBase, IBdcPolarityParameter
    {
        public BdcPolarityParameter(StateParameter parameter) : base(parameter)
        {
        }

        public enum States
        {
            Normal,
            Inverted
        }

        /// <summary>
        /// Device value 0 maps to Normal and 1 maps to Inverted; these raw values are given
        /// explicitly here, not taken from the enum order.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new StateParameterBuilder<BdcPolarityParameter>()
                   .WithVariableId("V_BDC1_Switchpoint")
                   .WithSubIndex(1)
                   .WithTitle("Switching mode")
                   .WithState(0, States.Normal)
                   .WithState(1, States.Inverted);
        }
    }
}
