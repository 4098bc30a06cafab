/*
 * Presents sub-index 3 of the device access-locks variable as a typed boolean lock parameter
 * titled "Local parametrization lock". The constructor only hands the raw BooleanParameter to the
 * decorator base, so reads and writes follow the base behaviour.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock
{
    public class LocalParametrizationAccessLockParameter : BooleanParameterDecoratorBase, ILocalParametrizationAccessLockParameter
    {
        public LocalParametrizationAccessLockParameter(BooleanParameter parameter)
            : base(parameter)
        {

        }

        /// <summary>
        /// Sibling lock parameters read sub-indexes 1 and 4 of the same access-locks variable, so
        /// this sub-index is what keeps them apart.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new BoolParameterBuilder<LocalParametrizationAccessLockParameter>()
                .WithVariableId(Common.SensorPlugin.DeviceLayer.DeviceModel.VariableIdentifier.V_DeviceAccessLocks)
                .WithSubIndex(3)
                .WithTitle("Local parametrization lock");
        }
    }
}
