/*
 * Marks a type that exposes a read-only IChangeTracker instance.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public interface IHaveChangeTracker
    {
        IChangeTracker ChangeTracker { get; }
    }
}
