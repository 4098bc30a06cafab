/*
 * Exposes a read-only change tracker for the types that own one.
 */
namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking
{
    public interface IHaveChangeTracker
    {
        IChangeTracker ChangeTracker { get; }
    }
}
