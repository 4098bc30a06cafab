/*
 * Declares the motor presence parameter as a long-valued parameter with two named states. The
 * decorator adds only the IHasEncoderParameter marker, and GetBuilder attaches the States enum to
 * it.
 */
using System.ComponentModel;
using Ralrarex.Common.Sdl;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application
{
    public class HasMotorParameter : LongParameterDecoratorBase, IHasEncoderParameter
    {
        /// <summary>
        /// WithMotor is 0 and WithoutMotor is 1, because C# numbers enum members from zero in
        /// order. Reordering the members changes these numbers.
        /// </summary>
        public enum States
        {
            [Description("With motor")]
            WithMotor,

            [Description("Without motor")]
            WithoutMotor
        }

        public HasMotorParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The builder is keyed to the SDL_DID_HAS_MOTOR variable and takes its states from the
            // enum above.
            return new LongParameterBuilder<HasMotorParameter>()
                .WithVariableId("SDL_DID_HAS_MOTOR")
                .WithTitle("Motor")
                .WithStates<States>();
        }
    }
}
