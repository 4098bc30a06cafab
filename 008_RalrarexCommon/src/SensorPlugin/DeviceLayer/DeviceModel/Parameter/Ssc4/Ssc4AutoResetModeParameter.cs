/*
 * Describes auto reset as a state parameter at sub-index 32 of "V_SSC_ProcessValueSettings", with
 * its own States enum. The builder maps device raw values onto that enum, so the enum's numbers
 * are not the device's numbers.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using ISsc4AutoResetModeParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.ISsc4AutoResetModeParameter;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc4
{
    public class Ssc4AutoResetModeParameter : StateParameterDecoratorBase, ISsc4AutoResetModeParameter
    {
        public enum States
        {
            On,

            Off,
        }

        public Ssc4AutoResetModeParameter(StateParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new StateParameterBuilder<Ssc4AutoResetModeParameter>()
                .WithVariableId("V_SSC_ProcessValueSettings")
                .WithSubIndex(32)
                .WithTitle("Auto reset")
                .WithState(2L, States.On)
                .WithState(0L, States.Off);
        }
    }
}
