/*
 * Code-behind for a grid-based editor view that copies focus changes on editor elements into the
 * IsEditing flag of their ValueEditorViewModel data context. Gaining focus or keyboard focus sets
 * the flag, and losing either clears it. Pressing Return in a text box clears and then sets it
 * again. When the grid opens a cell menu, the row's own context menu entries are added to it as
 * buttons.
 */
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using MoreLinq;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable;

/// <summary>
/// Interaction logic for LinearisationInputOutputView.xaml
/// </summary>
public partial class LinearisationInputOutputView : UserControl
{
    public LinearisationInputOutputView()
    {
        InitializeComponent();
    }

    private void UIElement_OnKeyUp(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return)
        {
            if (sender is TextBox txb)
            {
                // Clearing and then setting IsEditing makes the flag pass through false while the
                // text box keeps focus, so Return acts as a commit without ending the edit.
                SetIsEditing(sender, false);
                SetIsEditing(sender, true);
            }
        }
    }

    private void UIElement_OnGotFocus(object sender, RoutedEventArgs e)
    {
        SetIsEditing(sender, true);
    }

    private void UIElement_OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        SetIsEditing(sender, true);
    }


    private void UIElement_OnLostFocus(object sender, RoutedEventArgs e)
    {
        SetIsEditing(sender, false);
    }

    private void UIElement_OnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        SetIsEditing(sender, false);
    }

    private void SetIsEditing(object sender, bool value)
    {
        // Senders whose DataContext is not a ValueEditorViewModel are ignored, so these handlers
        // can sit on any element.
        if (sender is FrameworkElement element
            && element.DataContext is ValueEditorViewModel viewmodel)
        {
            viewmodel.IsEditing = value;
        }
    }
    
    private void DataViewBase_OnShowGridMenu(object sender, GridMenuEventArgs e)
    {
        // Only cell editors whose row is an IItemViewModel get extra entries; any other target
        // leaves the grid's menu as it is.
        if (!(((e.TargetElement as LightweightCellEditor)?.RowData.Row) is IItemViewModel itemrow))
            return;

        // Each entry becomes a button that copies its header, enabled state and command, with a
        // custom glyph size of 0 by 0.
        itemrow.ContextMenu.ForEach(x =>
        {
            e.Customizations.Add(new BarButtonItem
            {
                Content = x.Header,
                IsEnabled = x.IsEnabled,
                Command = x.Command,
                GlyphSize = DevExpress.Xpf.Bars.GlyphSize.Custom,
                CustomGlyphSize = new Size(0, 0)
            });
        });
    }
}
