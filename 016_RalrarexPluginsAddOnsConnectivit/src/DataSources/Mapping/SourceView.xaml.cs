/*
 * Code-behind for a WPF user control that loads its XAML and exposes a bindable dependency
 * property holding any FrameworkElement the host supplies.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping;

public partial class SourceView : UserControl {
    /// <summary>
    /// Registered with no metadata, so the default is null and no change callback or coercion runs
    /// when it is set.
    /// </summary>
    public static readonly DependencyProperty DetailsControlProperty =
        DependencyProperty.Register(nameof(DetailsControl), typeof(FrameworkElement), typeof(SourceView));

    public FrameworkElement DetailsControl {
        get { return (FrameworkElement)GetValue(DetailsControlProperty); }
        set { SetValue(DetailsControlProperty, value); }
    }

    public SourceView() {
        InitializeComponent();
    }
}
