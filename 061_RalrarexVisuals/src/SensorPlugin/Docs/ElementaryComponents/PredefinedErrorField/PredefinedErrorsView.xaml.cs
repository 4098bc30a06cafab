/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content; it adds no
 * logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.PredefinedErrorField;

/// <summary>
/// Interaction logic for PredefinedErrorsView.xaml
/// </summary>
public partial class PredefinedErrorsView : UserControl
{
    public PredefinedErrorsView()
    {
        InitializeComponent();
    }
}
