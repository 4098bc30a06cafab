/*
 * Maps sub-index 4 of the device access-locks variable onto a typed boolean parameter titled "User
 * interface lock". The BooleanParameter is wrapped through the shared decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock
{
    public class LocalUserInterfaceLockParameter : BooleanParameterDecoratorBase, ILocalUserInterfaceLockParameter
    {
        public LocalUserInterfaceLockParameter(BooleanParameter parameter)
            : base(parameter)
        {

        }

        /// <summary>
        /// The sub-index differs from the write-access lock (1) and the local parametrization lock
        /// (3), which read the same variable.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new BoolParameterBuilder<LocalUserInterfaceLockParameter>()
                .WithVariableId(Common.SensorPlugin.DeviceLayer.DeviceModel.VariableIdentifier.V_DeviceAccessLocks)
                .WithSubIndex(4)
                .WithTitle("User interface lock");
        }
    }
}
