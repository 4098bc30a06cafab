using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Ralrarex.Visuals.Controls.Buttons;

/// <summary>
/// A button that shows an icon and can stay checked (views use a row of them as a choice).
/// </summary>
public class IconButton : ToggleButton
{
    public static readonly DependencyProperty IconProperty =
        DependencyProperty.Register(nameof(Icon), typeof(Geometry), typeof(IconButton), new PropertyMetadata(null, OnIconChanged));

    public Geometry Icon
    {
        get => (Geometry)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }

    private static void OnIconChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // The icon is drawn as the button's content unless other content was given.
        if (d is IconButton button && (button.Content == null || button.Content is System.Windows.Shapes.Path))
        {
            button.Content = e.NewValue is Geometry geometry
                ? new System.Windows.Shapes.Path { Data = geometry, Fill = button.Foreground, Stretch = Stretch.Uniform }
                : null;
        }
    }
}
