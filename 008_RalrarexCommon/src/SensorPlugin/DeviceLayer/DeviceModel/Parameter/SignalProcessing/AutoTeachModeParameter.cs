/*
 * Models the auto-teach mode as a three-state parameter. The constructor only hands the wrapped
 * StateParameter to the decorator base, and GetBuilder pairs raw device values with the nested
 * States enum.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.SignalProcessing
{
    public class AutoTeachModeParameter : StateParameterDecoratorBase, IAutoTeachModeParameter
    {
        public AutoTeachModeParameter(StateParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 1 of V_AutoTeachSettings, and AutoTeachTimeParameter uses subindex 2. Uses
            // the WithState(value, enum) overload directly rather than building DeviceState
            // objects.
            return new StateParameterBuilder<AutoTeachModeParameter>().WithVariableId("V_AutoTeachSettings")
                                                                      .WithSubIndex(1)
                                                                      .WithTitle("Auto teach mode")
                                                                      .WithState(
                                                                          0
                                                                        , States.Off)
                                                                      .WithState(
                                                                          1
                                                                        , States.On)
                                                                      .WithState(
                                                                          2
                                                                        , States.OnlyIfBackgroundDetected);
        }

        /// <summary>
        /// Declaration order differs from device values: OnlyIfBackgroundDetected is ordinal 0 but
        /// raw 2, and Off is ordinal 1 but raw 0, so the raw value comes only from the builder
        /// pairs.
        /// </summary>
        public enum States
        {
            [Description("Only if background detected")]
            OnlyIfBackgroundDetected,

            Off,
            On
        }
    }
}
