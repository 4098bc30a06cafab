namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State
{
    /// <summary>
    /// Process data out signal: signals its current state like a state signal and writes a new
    /// value to the device.
    /// </summary>
    public interface IPdoSignal<in T> : IStateSignal
    {
        void Write(T value);
    }
}
