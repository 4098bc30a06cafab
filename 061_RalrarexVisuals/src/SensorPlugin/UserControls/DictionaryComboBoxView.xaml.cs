/*
 * Code-behind of a WPF user control: all of its visuals come from XAML, which InitializeComponent
 * loads in the constructor.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public partial class DictionaryComboBoxView : UserControl
{
    public DictionaryComboBoxView()
    {
        InitializeComponent();
    }
}
