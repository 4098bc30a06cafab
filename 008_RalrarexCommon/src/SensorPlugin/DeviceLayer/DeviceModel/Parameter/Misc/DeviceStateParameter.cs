/*
 * Models the overall device status as a long parameter with named states. GetBuilder binds
 * V_DeviceStatus with a 1000 ms update interval and registers raw values 0 to 4 one by one through
 * WithState, each paired with a member of the nested States enum. The constructor wraps the built
 * long parameter in the decorator base. The enum declares many more conditions than the builder
 * registers.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.DeviceStateParameter.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus
{
    public class DeviceStateParameter : LongParameterDecoratorBase, IDeviceStateParameter
    {
        public DeviceStateParameter(LongParameter parameter) : base(parameter)
        {
        }
        public static IDeviceParameterBuilder GetBuilder()
        {
            // No sub-index is set, unlike most parameters in this group. For the five registered
            // states the raw value equals the enum number, so raw 2 gives OutOfSpecification; raw
            // values 5 and above have no state entry in this builder.
            var builder =
                new LongParameterBuilder<DeviceStateParameter>()
                    .WithVariableId("V_DeviceStatus")
                    .WithTitle("Device status")
                    .WithUpdateIntervalMs(1000)
                    .WithState(new DeviceState(0, DeviceIsOk))
                    .WithState(new DeviceState(1, MaintenanceRequired))
                    .WithState(new DeviceState(2, OutOfSpecification))
                    .WithState(new DeviceState(3, FunctionalCheck))
                    .WithState(new DeviceState(4, Failure));

            return builder;
        }

        /// <summary>
        /// Members 0 to 4 mirror the registered raw values, 5 to 12 name masks and alarm
        /// conditions, and 13 to 27 form a further group. Each member's Description holds its
        /// display text.
        /// </summary>
        public enum States
        {
            [Description("Device is OK")]
            DeviceIsOk = 0,
            [Description("Maintenance required")]
            MaintenanceRequired = 1,
            [Description("Out of specification")]
            OutOfSpecification = 2,
            [Description("Functional check")]
            FunctionalCheck = 3,
            [Description("Failure")]
            Failure = 4,
            /// <summary>
            /// WarningMask and AlarmMask continue the same consecutive sequence as the single
            /// conditions. They are plain numbers 5 and 6, not bit flags, since the enum has no
            /// Flags attribute.
            /// </summary>
            [Description("Warning mask")]
            WarningMask = 5,
            [Description("Alarm mask")]
            AlarmMask = 6,
            [Description("Alarm signal quality")]
            AlarmSignalQuality = 7,
            [Description("Alarm short circuit out 1")]
            AlarmShortCircuitOut1 = 8,
            [Description("Alarm short circuit out 2")]
            AlarmShortCircuitOut2 = 9,
            [Description("Alarm EEPROM write error")]
            AlarmEepromWriteError = 10,
            [Description("Alarm ASIC write error")]
            AlarmAsicWriteError = 11,
            [Description("System alarm")]
            SystemAlarm = 12,

            /// <summary>
            /// The states the CleverLevel models report (IO-Link and Flex).
            /// </summary>
            [Description("Switched by user")]
            SwitchedByUser = 13,
            /// <summary>
            /// Numbers from 13 to 27 extend the sequence without gaps, so a member appended after
            /// ReflectionMissing would take 28.
            /// </summary>
            [Description("Calibrating")]
            Calibrating = 14,
            [Description("Out of range")]
            OutOfRange = 15,
            [Description("Configure")]
            Configure = 16,
            [Description("Tolerance exceeded")]
            ToleranceExceeded = 17,
            [Description("Preconfiguration invalid")]
            PreconfigurationInvalid = 18,
            [Description("More than one point registered outside range")]
            MoreThanOnePointRegisteredOutsideRange = 19,
            [Description("Zero detection is not active")]
            ZeroDetectionIsNotActive = 20,
            [Description("Object reached")]
            ObjectReached = 21,
            [Description("Below window")]
            BelowWindow = 22,
            [Description("Above window")]
            AboveWindow = 23,
            [Description("Excessive")]
            Excessive = 24,
            [Description("Measuring range exceeded")]
            MeasuringRangeExceeded = 25,
            [Description("Too close")]
            TooClose = 26,
            [Description("Reflection missing")]
            ReflectionMissing = 27,
        }
    }
}
