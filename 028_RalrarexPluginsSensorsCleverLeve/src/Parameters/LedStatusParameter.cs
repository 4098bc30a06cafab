/*
 * Wraps a long device parameter that reports the sensor LED's color as a number from 0 to 8, and
 * supplies the builder that registers it. GetBuilder binds the parameter to variable V_LEDStatus
 * at subindex 3 and polls it every 250 ms. It also replaces the parameter's states with one
 * DeviceState per enum value, each carrying a display color parsed from an ARGB hex string.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class LedStatusParameter : LongParameterDecoratorBase
    {
        /// <summary>
        /// Each enum value equals the raw parameter value it is paired with in GetBuilder.
        /// </summary>
        public enum States
        {
            Off = 0,
            White = 1,
            Red = 2,
            Green = 3,
            Blue = 4,
            Cyan = 5,
            Magenta = 6,
            Yellow = 7,
            Orange = 8
        }

        /// <summary>
        /// Colors are written as #AARRGGBB with full alpha; Off is opaque black.
        /// </summary>
        private const string LedOffString = "#FF000000";
        private const string LedWhiteString = "#FFFFFFFF";
        private const string LedRedString = "#FFFF0000";
        private const string LedGreenString = "#FF00FF00";
        private const string LedBlueString = "#FF0000FF";
        private const string LedCyanString = "#FF00FFFF";
        private const string LedMagentaString = "#FFFF00FF";
        private const string LedYellowString = "#FFFFFF00";
        private const string LedOrangeString = "#FFFFA500";

        public LedStatusParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<LedStatusParameter>()
                .WithVariableId("V_LEDStatus")
                .WithSubIndex(3)
                .WithUpdateIntervalMs(250)
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, States.Off, ToColor(LedOffString), null),
                    new DeviceState(1, States.White, ToColor(LedWhiteString), null),
                    new DeviceState(2, States.Red, ToColor(LedRedString), null),
                    new DeviceState(3, States.Green, ToColor(LedGreenString), null),
                    new DeviceState(4, States.Blue, ToColor(LedBlueString), null),
                    new DeviceState(5, States.Cyan, ToColor(LedCyanString), null),
                    new DeviceState(6, States.Magenta, ToColor(LedMagentaString), null),
                    new DeviceState(7, States.Yellow, ToColor(LedYellowString), null),
                    new DeviceState(8, States.Orange, ToColor(LedOrangeString), null)
                });
        }

        private static Color ToColor(string colorString)
        {
            // ConvertFromString returns an object, which is unboxed to a Color below; a null
            // result falls back to opaque black, the same color as Off.
            var color = System.Windows.Media.ColorConverter.ConvertFromString(colorString);
            if (color != null)
            {
                return (Color)color;
            }

            return Color.FromRgb(0, 0, 0);
        }
    }
}
