using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Keeps the variables of one sensor in sync with the device: cyclic updates, forced reads
    /// and a full pass on each trigger.
    /// </summary>
    public interface IVariableSyncEngine
    {
        IUpdateToken StartCyclicUpdate(ISensorVariable sensorVariable, TimeSpan updateCycleTime);
        void StopCyclicUpdate(IUpdateToken updateToken);
        void ForceUpdate(ISensorVariable variable);
        void UpdateIfDynamicOrNotInSync(ISensorVariable variable);
        void UpdateIfErrorOrUnread(ISensorVariable variable);
        Task TriggerUpdate();
    }
}
