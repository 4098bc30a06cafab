/*
 * Four options for how a collapsed state is set or kept.
 */
namespace Ralrarex.Visuals.Utils
{
    public enum CollapsedStateBehaviour
    {
        Collapsed,
        NotCollapsed,
        Remember,
        DoNotAutoExpand
    }
}
