/*
 * Defines the LED status parameter of a PADxx device as a decorator over a long parameter. It also
 * provides a builder that ties the parameter to a device variable and pairs each numbered state
 * with a name and a display color. The colors are written as ARGB hex strings and turned into WPF
 * colors when the builder is created.
 */
using System.Windows.Media;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.PADxx.SpecificParameters
{
    public class LedStatusParameter : LongParameterDecoratorBase, ILedStatusParameter
    {
        /// <summary>
        /// The enum values run from 0 to 7, but the builder numbers its state entries 1 to 8, so an
        /// enum value cast to a number does not match its own entry.
        /// </summary>
        public enum States
        {
            White,
            Red,
            Green,
            Blue,
            Cyan,
            Magenta,
            Yellow,
            Orange
        }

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
            // The builder reads sub index 3 of the variable with a 1000 ms update interval. The
            // listed states are passed as overwriting states; the entry numbered 3, for example,
            // pairs Green with its color.
            return new LongParameterBuilder<LedStatusParameter>()
                .WithVariableId("V_LEDStatus")
                .WithSubIndex(3)
                .WithUpdateIntervalMs(1000)
                .WithOverwritingStates(
                    new System.Collections.Generic.List<DeviceState>()
                    {
                        new DeviceState(1, States.White, ToColor(LedWhiteString), null),
                        new DeviceState(2, States.Red, ToColor(LedRedString), null),
                        new DeviceState(3, States.Green, ToColor(LedGreenString), null),
                        new DeviceState(4, States.Blue, ToColor(LedBlueString), null),
                        new DeviceState(5, States.Cyan, ToColor(LedCyanString), null),
                        new DeviceState(6, States.Magenta, ToColor(LedMagentaString), null),
                        new DeviceState(7, States.Yellow, ToColor(LedYellowString), null),
                        new DeviceState(8, States.Orange, ToColor(LedOrangeString), null),
                    });
        }

        private static Color ToColor(string colorString)
        {
            // ConvertFromString returns an object, so the pattern match guards against a result
            // that is not a Color, and any such result falls back to opaque black.
            if (ColorConverter.ConvertFromString(colorString) is Color color)
            {
                 return color;
            }

            return Color.FromRgb(0,0,0);
        }
    }

}
