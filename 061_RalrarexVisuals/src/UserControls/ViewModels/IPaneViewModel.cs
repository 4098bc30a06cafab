/*
 * A pane with top, center and bottom titles for its collapsed state, a center tooltip, an expanded
 * title, and visibility and content flags.
 */
using System.ComponentModel;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public interface IPaneViewModel : INotifyPropertyChanged
    {
        string CollapsedTopTitle { get; }

        string CollapsedCenterTitle { get; }

        string CollapsedCenterTitleTooltip { get; }

        string CollapsedBottomTitle { get; }

        string ExpandedTitle { get; }

        bool IsCollapsed { get; set; }

        bool IsVisible { get; set; }

        bool HasContent { get; }
    }
}
