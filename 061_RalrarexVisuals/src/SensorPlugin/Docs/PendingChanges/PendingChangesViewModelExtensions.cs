/*
 * Sets the extra line of a pending-changes view model to a warning that measurement values may be
 * wrong.
 */
namespace Ralrarex.Visuals.SensorPlugin.Docs.PendingChanges;

public static class PendingChangesViewModelExtensions
{
    public static void SetAdditionalTextToMeasurementValueWarning(this PendingChangesViewModel vm)
    {
        vm.AdditionalText = "Measurement values might be wrong until pending changes are written!";
    }
}
