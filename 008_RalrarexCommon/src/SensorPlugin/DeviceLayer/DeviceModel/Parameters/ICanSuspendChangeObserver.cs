/*
 * A write-only switch for pausing change observation; it cannot be read back.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

public interface ICanSuspendChangeObserver
{
    bool SuspendChangeObserver { set; }
}
