/*
 * Code-behind for the ComboBoxView WPF user control; its constructor only loads the content
 * defined in XAML.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public partial class ComboBoxView : UserControl
{
    public ComboBoxView()
    {
        InitializeComponent();
    }
}
