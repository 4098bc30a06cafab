using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
    /// <summary>
    /// Measurement sensitivity level. Its variable is the one plugin 049 names; the states are the
    /// levels that plugin maps its device codes to (a target colour and its reflectance in each name).
    /// </summary>
    public class SensitivityLevelParameter : LongParameterDecoratorBase, ISensitivityLevelParameter
    {
        public enum States
        {
            White_253_IncLow,
            White_253_Low,
            White_253_Medium,
            White_253_High,
            White_253_IncHigh,
            Black_30_High,
            Black_30_IncHigh
        }

        public SensitivityLevelParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<SensitivityLevelParameter>()
                .WithVariableId("V_MeasurementSensitivity")
                .WithTitle("Sensitivity");
        }
    }
}
