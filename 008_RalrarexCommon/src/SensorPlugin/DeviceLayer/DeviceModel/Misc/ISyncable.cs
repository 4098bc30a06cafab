/*
 * A cyclic update that callers start and stop explicitly as a pair.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

public interface ISyncable
{
    void StartCyclicUpdate();
    void StopCyclicUpdate();
}
