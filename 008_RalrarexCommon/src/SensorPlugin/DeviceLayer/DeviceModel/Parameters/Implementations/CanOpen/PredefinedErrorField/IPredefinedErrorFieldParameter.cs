/*
 * Declares an array parameter of nullable unsigned 64-bit entries that can also return an error
 * history.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Array;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField
{
    public interface IPredefinedErrorFieldParameter : IArrayParameter<ulong?>
    {
        /// <summary>
        /// Returns ErrorEntry records, a different type from the ulong? array elements. The public
        /// modifier on an interface member needs C# 8 or later.
        /// </summary>
        public ErrorEntry[] GetErrorHistory();
    }
}
