/*
 * Exposes sub-index 1 of the operation-time variable as a typed long parameter titled "Power-up
 * time", in seconds and polled every 1000 ms.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class OperationTimePowerUpParameter : LongParameterDecoratorBase, IOperationTimePowerUpParameter
    {
        public OperationTimePowerUpParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// This sets the same interval and unit as the lifetime counter at sub-index 3, so the two
        /// differ only in sub-index and title.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<OperationTimePowerUpParameter>
            {
                Id = VariableIdentifier.V_OperationTime,
                SubIndex = 1,
                Title = "Power-up time",
                UpdateIntervalMs = 1000,
                Unit = Unit.Second
            };
    }
}
