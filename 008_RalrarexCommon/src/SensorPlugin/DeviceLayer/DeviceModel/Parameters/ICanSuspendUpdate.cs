/*
 * A read-write flag for pausing updates.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

public interface ICanSuspendUpdate
{
    bool SuspendUpdate { get; set; }
}
