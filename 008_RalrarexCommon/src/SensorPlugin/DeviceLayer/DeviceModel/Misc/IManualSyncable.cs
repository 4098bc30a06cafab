/*
 * Adds a StartCyclicUpdate overload that takes an explicit period in milliseconds.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

public interface IManualSyncable : ISyncable
{
    void StartCyclicUpdate(ulong cyclicUpdateTimeMs);
}
