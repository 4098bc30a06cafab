/*
 * Wraps a LongParameter as the digital input's operating mode and supplies an enum of possible
 * modes. The builder registers five of them as device states for sub-index 13 of V_OutputSettings.
 * The remaining members get no DeviceState here, so this builder ties no device number to them.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Digital
{
    public class DigitalInputModeParameter : LongParameterDecoratorBase, IDigitalInputModeParameter
    {
        public enum States
        {
            [Description("Teach-In")]
            TeachIn = 0,
            None = 1,
            Trigger = 2,
            Synchronization = 3,
            Multiplexing = 4,
            // The input modes of the ultrasonic sensors (Uxxx), which map them to their own device
            // values.
            [Description("Gate input")]
            GateInput,
            [Description("Registration tag input")]
            RegistrationTagInput,
            [Description("Tag hopping input")]
            TagHoppingInput,
            [Description("Temperature/strain input")]
            TemperatureStrainInput,
            [Description("Always high")]
            AlwaysHigh,
            [Description("Always low")]
            AlwaysLow,
            [Description("Device blind off")]
            DeviceBlindOff,
            [Description("Device blind, close measurement off")]
            DeviceBlindCloseMeasureOff,
            [Description("Device blind, close measurement on")]
            DeviceBlindCloseMeasureOn,
            Neutral,
            Reference,
            [Description("PNP")]
            Pnp,
            [Description("NPN")]
            Npn,
            [Description("PNP normally closed")]
            PnpNc,
            [Description("PNP normally open")]
            PnpNo,
            [Description("PNP normally open or closed")]
            PnpNoOrNc,
        }

        public DigitalInputModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The numbers passed to DeviceState do not all equal the enum values. 0 is paired with
        /// None (enum value 1) and 1 with TeachIn (enum value 0). Trigger, Synchronization and
        /// Multiplexing get numbers equal to their enum values 2, 3 and 4.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<DigitalInputModeParameter>()
                                                                   .WithVariableId("V_OutputSettings")
                                                                   .WithSubIndex(13)
                                                                   .WithState(new DeviceState(0, States.None))
                                                                   .WithState(new DeviceState(1, States.TeachIn))
                                                                   .WithState(new DeviceState(2, States.Trigger))
                                                                   .WithState(new DeviceState(3, States.Synchronization))
                                                                   .WithState(new DeviceState(4, States.Multiplexing));
    }
}
