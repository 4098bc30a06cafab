/*
 * Declares the measurement mode as a long parameter at subindex 1 of V_OperationModes. It also
 * carries one broad States enum whose members cover the mode names of several plugins, and the doc
 * comments inside the enum mark where groups begin.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode
{
    public class MeasurementModeParameter : LongParameterDecoratorBase, IMeasurementModeParameter
    {
        public MeasurementModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // No states, unit, format or limits are attached, so this builder carries only the
            // location and title; nothing here pairs raw values with States members.
            return new LongParameterBuilder<MeasurementModeParameter>().WithVariableId("V_OperationModes")
                                                                        .WithSubIndex(1)
                                                                        .WithTitle("Measurement mode");
        }

        /// <summary>
        /// Members with a Description attribute carry a readable label through
        /// System.ComponentModel, while the rest carry only their identifier. This class does not
        /// tie ordinals to device values, so inserting a member shifts every later ordinal, which
        /// matters to any code that stores or compares them as numbers.
        /// </summary>
        public enum States
        {
            [Description("High speed")]
            HighSpeed,

            [Description("High power")]
            HighPower,

            [Description("High accuracy")]
            HighAccuracy,

            [Description("High pass filter")]
            HighPassFilter,
            Standard,
            Robust,
            Default,
            Motion,

            [Description("Motion with contrast detection")]
            MotionContrastDetection,
            Object,
            Background,

            [Description("Dynamic object")]
            DynamicObject,
            Splash,

            [Description("Average, fast after static")]
            AvgFastAfterStatic,
            Fast,
            High,

            [Description("High resolution")]
            HighResolution,
            Lanrano,

            [Description("Low crosstalk")]
            LowCrosstalk,
            Normal,

            [Description("Power mode")]
            PowerMode,
            Precision,

            [Description("Speed mode")]
            SpeedMode,
            Students,

            [Description("Transparent object")]
            TransparentObject,

            [Description("Transparent reflector")]
            TransparentReflector,
            /// <summary>
            /// The measurement modes of the Selrivan plugin.
            /// </summary>
            Auto,
            [Description("Material pulse")]
            MaterialPulse,
            [Description("Pulse counting")]
            PulseCounting,
            Average,
            /// <summary>
            /// The measurement modes of the O200 plugin.
            /// </summary>
            Eco,
            Edge,
            [Description("Smart threshold")]
            SmartThreshold,
            Noisy
        }
    }
}
