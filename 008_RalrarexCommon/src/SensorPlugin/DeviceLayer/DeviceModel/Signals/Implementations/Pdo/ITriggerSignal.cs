using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo
{
    /// <summary>
    /// Device model key for <see cref="TriggerPdoSignal"/>.
    /// </summary>
    public interface ITriggerSignal : IPdoSignal<bool>
    {
    }
}
