/*
 * Declares the gearbox presence parameter as a long-valued parameter with two named states. The
 * decorator adds only the IHasGearsParameter marker, and GetBuilder attaches the States enum to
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
    public class HasGearsParameter : LongParameterDecoratorBase, IHasGearsParameter
    {
        /// <summary>
        /// WithGears is 0 and WithoutGears is 1, because C# numbers enum members from zero in
        /// order. Reordering the members changes these numbers.
        /// </summary>
        public enum States
        {
            [Description("With gearbox")]
            WithGears,

            [Description("Without gearbox")]
            WithoutGears
        }

        public HasGearsParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // WithStates receives the enum type, so the states available to the builder are
            // exactly the members declared above.
            return new LongParameterBuilder<HasGearsParameter>()
                .WithVariableId("SDL_DID_HAS_GEARS")
                .WithTitle("Gearbox")
                .WithStates<States>();
        }
    }
}
