/*
 * Code-behind for a WPF user control whose constructor only loads the content its XAML markup
 * defines.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public partial class ComboBoxWithImageView : UserControl
{
    public ComboBoxWithImageView()
    {
        InitializeComponent();
    }
}
