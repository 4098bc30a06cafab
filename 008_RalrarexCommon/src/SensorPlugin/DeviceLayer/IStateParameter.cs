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
