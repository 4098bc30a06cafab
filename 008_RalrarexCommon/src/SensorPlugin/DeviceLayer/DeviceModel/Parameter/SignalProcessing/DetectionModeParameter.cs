/*
 * Models the detection mode as a two-state parameter whose builder pairs raw device values with
 * the nested enum.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.SignalProcessing
{
    public class DetectionModeParameter : StateParameterDecoratorBase, IDetectionModeParameter
    {
        public DetectionModeParameter(StateParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 2 of V_OperationModes, while MeasurementModeParameter reads subindex 1 of
            // the same variable. Raw 0 is Standard and raw 1 is FoilRuptureBreak.
            return new StateParameterBuilder<DetectionModeParameter>().WithVariableId("V_OperationModes")
                                                                      .WithSubIndex(2)
                                                                      .WithTitle("Detection mode")
                                                                      .WithState(
                                                                          0
                                                                        , States.Standard)
                                                                      .WithState(
                                                                          1
                                                                        , States.FoilRuptureBreak);
        }

        /// <summary>
        /// Ordinals run opposite to the device values: FoilRuptureBreak is ordinal 0 but raw 1, so
        /// casting a raw value straight to States would give the wrong member.
        /// </summary>
        public enum States
        {
            [Description("Foil Rupture / Break")]
            FoilRuptureBreak,

            Standard
        }
    }
}
