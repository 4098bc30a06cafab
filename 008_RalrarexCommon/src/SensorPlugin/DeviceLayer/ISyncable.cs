/*
 * Receives an IVariableSyncEngine through SetSyncEngine, and starts or stops cyclic updates.
 */
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface ISyncable
    { 
        void SetSyncEngine(IVariableSyncEngine syncEngine);

        void StartCyclicUpdate();

        void StopCyclicUpdate();
    }
}
