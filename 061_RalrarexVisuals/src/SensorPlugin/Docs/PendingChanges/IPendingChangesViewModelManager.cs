/*
 * Returns the pending changes view model for a given sensor.
 */
using Ralrarex.Common.Devices;

namespace Ralrarex.Visuals.SensorPlugin.Docs.PendingChanges;

public interface IPendingChangesViewModelManager {
    PendingChangesViewModel GetForSensor(ISensor sensor);
}
