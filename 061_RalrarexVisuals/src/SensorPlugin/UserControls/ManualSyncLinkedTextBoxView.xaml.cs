/*
 * Code-behind for a WPF user control that adds one bindable integer, BoxWidth, to the markup its
 * constructor loads.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public partial class ManualSyncLinkedTextBoxView : UserControl
{
    /// <summary>
    /// BoxWidth is a dependency property so XAML can bind or style it; when nothing sets it, it
    /// reads 80.
    /// </summary>
    public static readonly DependencyProperty BoxWidthProperty =
        DependencyProperty.Register("BoxWidth", typeof(int), typeof(ManualSyncLinkedTextBoxView), new PropertyMetadata(80));

    public ManualSyncLinkedTextBoxView()
    {
        InitializeComponent();
    }

    public int BoxWidth
    {
        get { return (int)GetValue(BoxWidthProperty); }
        set { SetValue(BoxWidthProperty, value); }
    }
}
