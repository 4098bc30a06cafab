/*
 * Exposes sub-index 3 of the operation-time variable as a typed long parameter titled "Lifetime".
 * It is counted in seconds and refreshed every 1000 ms.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class OperationTimeLifeTimeParameter : LongParameterDecoratorBase, IOperationTimeLifeTimeParameter
    {
        public OperationTimeLifeTimeParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// The power-up and resettable counters read sub-indexes 1 and 2 of the same operation-time
        /// variable. The unit here is fixed to seconds, not read from the unit-selection parameter.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<OperationTimeLifeTimeParameter>
            {
                Id = VariableIdentifier.V_OperationTime,
                SubIndex = 3,
                Title = "Lifetime",
                UpdateIntervalMs = 1000,
                Unit = Unit.Second
            };
    }
}
