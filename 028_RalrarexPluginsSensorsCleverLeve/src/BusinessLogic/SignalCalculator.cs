/*
 * Converts a measured level into an analog output value and derives the switch-output labels and
 * brushes shown in the diagram. GetAnalogOutput reads the zoom window and reverse setting from the
 * device model on every call, so its result follows the current parameter values. CalculateSignals
 * is static and uses no instance state. It passes a switch state through three stages in order:
 * the raw state, then the active-high or active-low logic, then the configured output function.
 * Each stage is computed from the one before it.
 */
using System;
using System.Windows.Media;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Plugins.Sensors.CleverLevel.Controls;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

namespace Ralrarex.Plugins.Sensors.CleverLevel.BusinessLogic
{
    public class SignalCalculator
    {
        /// <summary>
        /// Upper end of the zoomed range: a measurement at zoom-from maps to 0 and one at zoom-to
        /// maps to 1000.
        /// </summary>
        private const long MaxAnalogZoomTo = 1000;
        /// <summary>
        /// Together with the offset this maps 0..1000 onto 4..20: 0 * 0.016 + 4 = 4 and 1000 *
        /// 0.016 + 4 = 20.
        /// </summary>
        private const double AnalogScaleFactor = 0.016;
        private const int AnalogScaleOffset = 4;

        public const string Low = "L";
        public const string High = "H";

        /// <summary>
        /// The parameter objects are fetched once in the constructor, and their Value is read fresh
        /// on each call.
        /// </summary>
        private readonly ILongParameter _reverseOutputParameter;
        private readonly ILongParameter _zoomFromParameter;
        private readonly ILongParameter _zoomToParameter;

        public SignalCalculator(CleverLevelIolDeviceModel1011 deviceModel)
        {
            _zoomFromParameter = deviceModel.GetParameter<AnalogZoomFromParameter>();
            _zoomToParameter = deviceModel.GetParameter<AnalogZoomToParameter>();
            _reverseOutputParameter = deviceModel.GetParameter<ReverseAnalogOutputParameter>();
        }

        /// <summary>
        /// Example: zoom-from 0, zoom-to 200, measurement 50 gives diff 50, span 200, zoomed 250
        /// and output 250 * 0.016 + 4 = 8. With reverse enabled, zoomed becomes 750 and the output
        /// is 16. The result is not clamped, so a measurement outside the window gives a value
        /// below 4 or above 20. If zoom-to equals zoom-from, the floating division yields infinity
        /// or NaN rather than throwing.
        /// </summary>
        public double GetAnalogOutput(double measurementValue)
        {
            var diff = measurementValue - _zoomFromParameter.Value;
            var diff2 = _zoomToParameter.Value - _zoomFromParameter.Value;

            // The span is promoted to double, so the division keeps its fraction instead of
            // truncating.
            var analogZoomed = (double)diff / diff2 * MaxAnalogZoomTo;

            // Reversing mirrors the value inside 0..1000 before scaling, so the 4..20 range is
            // kept but its direction is swapped.
            if (_reverseOutputParameter.IsStateActive(ReverseAnalogOutputParameter.States.Enabled))
                analogZoomed = MaxAnalogZoomTo - analogZoomed;

            var analogScaled = analogZoomed * AnalogScaleFactor + AnalogScaleOffset;
            return analogScaled;
        }

        /// <summary>
        /// Example: active, active-low, Npn mode. The raw output is H, inverting gives L after
        /// logic, and Npn shows "?" with the default brush because the logic output is not High.
        /// </summary>
        public static void CalculateSignals(bool isActive,
                                            bool isActiveHigh,
                                            Enum outputMode,
                                            out string switchOutput,
                                            out Brush switchColor,
                                            out string switchOutputAfterLogic,
                                            out Brush switchColorAfterLogic,
                                            out string switchOutputAfterFunction,
                                            out Brush switchColorAfterFunction)
        {
            switchOutput = isActive ? High : Low;
            switchColor = isActive ? DiagramDocViewModel.HighBrush : DiagramDocViewModel.LowBrush;

            // In active-high mode the logic stage passes the raw state through. In active-low mode
            // it swaps H and L, and swaps the brushes to match.
            if (isActiveHigh)
            {
                switchOutputAfterLogic = switchOutput;
                switchColorAfterLogic = switchColor;
            }
            else
            {
                switchOutputAfterLogic = switchOutput == High ? Low : High;
                switchColorAfterLogic = switchOutput == High ? DiagramDocViewModel.LowBrush : DiagramDocViewModel.HighBrush;
            }

            // Pnp shows H only when the logic output is High. Npn shows L only when the logic
            // output is High. Push-pull copies the logic stage. Disabled mode and any unlisted
            // mode show "?" with the default brush.
            switch (outputMode)
            {
                case SwitchOutputSettingsParameterBase.States.Pnp:
                    switchOutputAfterFunction = switchOutputAfterLogic == High ? High : "?";
                    switchColorAfterFunction = switchOutputAfterLogic == High
                        ? DiagramDocViewModel.HighBrush
                        : DiagramDocViewModel.DefaultBrush;
                    break;
                case SwitchOutputSettingsParameterBase.States.Npn:
                    switchOutputAfterFunction = switchOutputAfterLogic == High ? Low : "?";
                    switchColorAfterFunction = switchOutputAfterLogic == High
                        ? DiagramDocViewModel.LowBrush
                        : DiagramDocViewModel.DefaultBrush;
                    break;
                case SwitchOutputSettingsParameterBase.States.DigitalPushPull:
                    switchOutputAfterFunction = switchOutputAfterLogic;
                    switchColorAfterFunction = switchColorAfterLogic;
                    break;
                case SwitchOutputSettingsParameterBase.States.Disabled:
                    switchOutputAfterFunction = "?";
                    switchColorAfterFunction = DiagramDocViewModel.DefaultBrush;
                    break;
                case SwitchOutputSettingsParameterBase.States.Analog4To20mA:
                    // Analog mode has no switch text at all, so callers must accept a null label
                    // here.
                    switchOutputAfterFunction = null;
                    switchColorAfterFunction = DiagramDocViewModel.DefaultBrush;
                    break;
                default:
                    switchOutputAfterFunction = "?";
                    switchColorAfterFunction = DiagramDocViewModel.DefaultBrush;
                    break;
            }
        }
    }
}
