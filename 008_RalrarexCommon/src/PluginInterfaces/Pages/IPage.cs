using System;
using Ralrarex.Common.Resources;
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Common.PluginInterfaces.Pages
{
    /// <summary>
    /// Page contributed by a plugin, tied to selected items.
    /// </summary>
    public interface IPage : IAssociableItem
    {
        event EventHandler IsEnabledChanged;

        /// <summary>
        /// full page name used e.g. in the window title
        /// </summary>
        string PageDisplayName { get; }

        /// <summary>
        /// full page name used in the page list
        /// </summary>
        string SideBarTitle { get; }

        string ToolTip { get; }

        IconSource PageIcon { get; }

        int SortingIndex { get; }

        /// <summary>
        /// Separate group expansion modes for the left and right panes.
        /// </summary>
        GroupExpansionModes GroupExpansionModeLeft { get; }
        GroupExpansionModes GroupExpansionModeRight { get; }

        /// <summary>
        /// When not visible or not enabled, the page is also not enabled.
        /// </summary>
        bool IsEnabled { get; }

        bool IsAssociatedWithItem(IItemModelContainer item);

        /// <summary>
        /// True when this page opens first for the item.
        /// </summary>
        bool IsDefaultForItem(IItemModelContainer item);
    }
}
