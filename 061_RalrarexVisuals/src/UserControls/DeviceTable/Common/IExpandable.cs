/*
 * Lets a tree item be expanded or collapsed through a property or methods.
 */
namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    public interface IExpandable
    {
        bool IsExpanded { get; set; }
        void Expand();
        void Collapse();
    }
}
