/*
 * Presents sub-index 1 of the device access-locks variable as a typed boolean lock parameter
 * titled "Write access lock". The constructor passes the raw BooleanParameter straight to the
 * decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock
{
    public class ParameterWriteAccessLockParameter : BooleanParameterDecoratorBase, IParameterWriteAccessLockParameter
    {
        public ParameterWriteAccessLockParameter(BooleanParameter parameter)
            : base(parameter)
        {

        }

        /// <summary>
        /// The local parametrization lock and the user interface lock use sub-indexes 3 and 4 of
        /// this same variable. Only the sub-index and title tell them apart.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new BoolParameterBuilder<ParameterWriteAccessLockParameter>()
                .WithVariableId(Common.SensorPlugin.DeviceLayer.DeviceModel.VariableIdentifier.V_DeviceAccessLocks)
                .WithSubIndex(1)
                .WithTitle("Write access lock");
        }
    }
}
