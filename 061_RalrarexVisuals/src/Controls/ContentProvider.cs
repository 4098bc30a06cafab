/*
 * Holds one object-typed UserContent dependency property, defaulting to null, for the control's
 * markup to present; the class has no further logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.Controls;

///<summary>
///Container control for any kind of user content.
///</summary>
public partial class ContentProvider : UserControl
{
    public static readonly DependencyProperty UserContentProperty = DependencyProperty.Register(nameof(UserContent), typeof(object), typeof(ContentProvider), new PropertyMetadata(null));

    public ContentProvider()
    {
        InitializeComponent();
    }

    public object UserContent
    {
        get => GetValue(UserContentProperty);
        set => SetValue(UserContentProperty, value);
    }
}
