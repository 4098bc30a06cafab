/*
 * Exposes sub-index 1 of V_PV_2PointScaler as a long with two named states: device value 1 is
 * Enabled and 0 is Disabled. The input scale corners sit at sub-indices 2 to 5 of the same
 * variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.InputScale
{
    public class InputScaleEnableParameter : LongParameterDecoratorBase, IInputScaleEnableParameter
    {
        /// <summary>
        /// The enum's own values run the other way, with Enabled as 0 and Disabled as 1. Casting
        /// device value 1 to States would give Disabled, so map values only through the DeviceState
        /// pairs.
        /// </summary>
        public enum States
        {
            Enabled,
            Disabled
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<InputScaleEnableParameter>()
                .WithVariableId("V_PV_2PointScaler")
                .WithSubIndex(1)
                .WithState(new DeviceState(1, States.Enabled))
                .WithState(new DeviceState(0, States.Disabled));
        }

        public InputScaleEnableParameter(LongParameter parameter) : base(parameter)
        {
        }
    }
}
