/*
 * Converts a context-menu view model tree into DevExpress bar items recursively. An item with
 * children becomes a submenu holding its converted children, and any other item becomes a button
 * bound to its Command. Both get a custom glyph size of zero.
 */
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Bars;
using Ralrarex.Visuals.UserControls.ViewModels;
using MoreLinq;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.Views;

public static class ContextMenuItemViewModelExtensions
{
    public static BarItem ToDevExpressContextMenuItem(this ContextMenuItemViewModel contextMenuItemViewModel)
    {
        // A null or empty Children list yields a button. A submenu gets no Command.
        if (contextMenuItemViewModel.Children?.Any() == true)
        {
            BarSubItem group = new()
            {
                Content = contextMenuItemViewModel.Header,
                IsEnabled = contextMenuItemViewModel.IsEnabled,
                GlyphSize = GlyphSize.Custom,
                CustomGlyphSize = new Size(0, 0)
            };

            // Children are converted depth first, keeping their order.
            contextMenuItemViewModel.Children.ForEach(child => group.Items.Add(child.ToDevExpressContextMenuItem()));

            return group;
        }

        BarButtonItem result = new()
        {
            Content = contextMenuItemViewModel.Header,
            IsEnabled = contextMenuItemViewModel.IsEnabled,
            Command = contextMenuItemViewModel.Command,
            GlyphSize = GlyphSize.Custom,
            CustomGlyphSize = new Size(0, 0)
        };

        return result;
    }
}
