using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces
{
    /// <summary>
    /// Parameter whose limiter (minimum and maximum) other parameters take over at runtime; they follow its changed event.
    /// </summary>
    public interface ILimiterProvidingParameter : IDeviceParameter, IHaveLimiter
    {
    }
}
