using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo
{
    /// <summary>
    /// Device model key for <see cref="FindMePdoSignal"/>.
    /// </summary>
    public interface IFindMeSignal : IPdoSignal<bool>
    {
    }
}
