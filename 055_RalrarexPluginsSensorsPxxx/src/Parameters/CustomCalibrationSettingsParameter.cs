/*
 * Exposes the custom calibration mode as a long parameter whose value is one of four named states,
 * from disabled through three-point calibration. GetBuilder binds the type to its variable id at
 * sub-index 1 and attaches the States enum, whose Description texts supply the label for each
 * state.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="CustomCalibrationSettingsParameter"/>.
    /// </summary>
    public interface ICustomCalibrationSettingsParameter : ILongParameter
    {
    }

    public class CustomCalibrationSettingsParameter : LongParameterDecoratorBase, ICustomCalibrationSettingsParameter
    {
        /// <summary>
        /// Each member's number is the value tied to its label, so renumbering changes which label
        /// a stored value shows; for example, a stored 2 reads as "2 point (slope)".
        /// </summary>
        public enum States
        {
            [Description("Disabled")]
            Disabled = 0,
            [Description("1 point")]
            OnePoint = 1,
            [Description("2 point (slope)")]
            TwoPoint = 2,
            [Description("3 point (polynom)")]
            ThreePoint = 3,
        }

        public CustomCalibrationSettingsParameter(ILongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<CustomCalibrationSettingsParameter>()
                .WithVariableId("V_Custom_Calibration_Settings")
                .WithSubIndex(1)
                .WithTitle("Mode selection")
                .WithStates<States>()
                ;
        }
    }
}
