/*
 * Declares the attached bool property IsWatermarkPersistent, which defaults to false, with its
 * standard WPF getter and setter, so XAML can mark elements.
 */
using System.Windows;

namespace Ralrarex.Visuals.Utils;

public static class WatermarkHelper
{
    public static readonly DependencyProperty IsWatermarkPersistentProperty =
        DependencyProperty.RegisterAttached("IsWatermarkPersistent",
            typeof(bool),
            typeof(WatermarkHelper),
            new FrameworkPropertyMetadata(false));


    public static void SetIsWatermarkPersistent(DependencyObject element, bool value)
    {
        element.SetValue(IsWatermarkPersistentProperty, value);
    }

    public static bool GetIsWatermarkPersistent(DependencyObject element)
    {
        // The cast is valid because the property is registered as bool with a bool default.
        return (bool)element.GetValue(IsWatermarkPersistentProperty);
    }
}
