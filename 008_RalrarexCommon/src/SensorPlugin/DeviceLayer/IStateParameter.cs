using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    /// <summary>
    /// Parameter whose long value selects a device state.
    /// </summary>
    public interface IStateParameter : IDeviceParameter, IHaveDeviceStates
    {
        long Value { get; set; }
    }
}
