using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.Controls.Buttons;

/// <summary>
/// The help button of a group or section: its view model hands it to the help tip service with
/// HelptipId, and the service shows the help tip in the button's popup.
/// </summary>
public class HelpTipIconButton : IconButton, IHavePopup
{
    public static readonly DependencyProperty HelptipIdProperty =
        DependencyProperty.Register(nameof(HelptipId), typeof(string), typeof(HelpTipIconButton), new PropertyMetadata(null));

    private Popup _popup;

    public HelpTipIconButton()
    {
        Content = "?";
    }

    public string HelptipId
    {
        get => (string)GetValue(HelptipIdProperty);
        set => SetValue(HelptipIdProperty, value);
    }

    /// <summary>
    /// Opens a popup below the button that shows the view model through its view; a click outside
    /// closes it.
    /// </summary>
    public void ShowPopup(object viewModel)
    {
        var content = new ContentControl();
        Caliburn.Micro.View.SetModel(content, viewModel);
        _popup ??= new Popup { PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
        _popup.Child = new Border { Child = content, Background = SystemColors.WindowBrush, BorderBrush = SystemColors.ActiveBorderBrush, BorderThickness = new Thickness(1) };
        _popup.IsOpen = true;
    }
}
