/*
 * Exposes expansion state, which is settable directly or through the Expand and Collapse methods.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public interface IExpandable
    {
        bool IsExpanded { get; set; }
        void Expand();
        void Collapse();
    }
}
