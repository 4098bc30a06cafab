using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces
{
    /// <summary>
    /// Parameter whose scaling factor other parameters take over at runtime; they follow its changed event.
    /// </summary>
    public interface IFactorProvidingParameter : IDeviceParameter, IHaveFactor
    {
    }
}
