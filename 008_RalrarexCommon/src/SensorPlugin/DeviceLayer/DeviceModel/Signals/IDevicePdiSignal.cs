namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals
{
    /// <summary>
    /// Signal fed from the device's process data input: a numeric or a state signal.
    /// </summary>
    public interface IDevicePdiSignal : IDeviceSignal
    {
    }
}
