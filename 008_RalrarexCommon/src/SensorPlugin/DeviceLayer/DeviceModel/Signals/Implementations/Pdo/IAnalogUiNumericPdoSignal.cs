using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo
{
    /// <summary>
    /// Device model key for <see cref="AnalogUiNumericPdoSignal"/>.
    /// </summary>
    public interface IAnalogUiNumericPdoSignal : INumericSignal, IWritableDeviceSignal<int>
    {
    }
}
