/*
 * Exposes sub-index 2 of the operation-time variable as a typed long parameter, wrapping the
 * LongParameter through the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class OperationTimeResettableParameter : LongParameterDecoratorBase, IOperationTimeResettableParameter
    {
        public OperationTimeResettableParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// Only the variable id and sub-index are set. Title, unit and update interval stay at
        /// whatever the builder provides by default.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<OperationTimeResettableParameter>
            {
                Id = VariableIdentifier.V_OperationTime,
                SubIndex = 2
            };
    }
}
