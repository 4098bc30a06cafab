/*
 * Turns a raw long into a two-state magnet indication. GetBuilder registers one DeviceState per
 * raw value, and each pairs a States member with a signal color: a reading of 0 shows Present in
 * the OK color, and 1 shows Absence in the alert color. No unit, factor or sub-index is set.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters
{
    public class MagnetAbsenseParameter : LongParameterDecoratorBase, IMagnetAbsenseParameter
    {
        public MagnetAbsenseParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<MagnetAbsenseParameter>()
                .WithVariableId("6503_Absense magnet")
                .WithTitle("Magnet present")
                .WithUpdateIntervalMs(1000)
                .WithState(new DeviceState(0, States.Present, SignalColors.OkColor, null))
                .WithState(new DeviceState(1, States.Absence, SignalColors.AlertColor, null));
        }

        /// <summary>
        /// The DeviceState entries above tie these members to raw values, not the members' own
        /// numeric order. A new member gets no raw value until a WithState call names it.
        /// </summary>
        public enum States
        {
            Present,
            Absence
        }
    }
}
