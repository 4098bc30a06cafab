using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="MeasurementTypeParameter"/>.
    /// </summary>
    public interface IMeasurementTypeParameter : ILongParameter
    {
    }

    /// <summary>
    /// Whether the pressure is measured relative to the ambient pressure or absolute.
    /// </summary>
    public class MeasurementTypeParameter : LongParameterDecoratorBase, IMeasurementTypeParameter
    {
        public enum States
        {
            [Description("Relative")]
            Relative = 1,
            [Description("Absolute")]
            Absolute = 2
        }

        public MeasurementTypeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<MeasurementTypeParameter>()
            .WithVariableId("V_Measurement_Type")
            .WithTitle("Pressure type")
            .WithStates<States>();
    }
}
