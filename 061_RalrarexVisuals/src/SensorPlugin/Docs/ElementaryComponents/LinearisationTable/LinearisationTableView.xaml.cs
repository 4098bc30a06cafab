/*
 * WPF user control whose only code loads its layout declared in XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable;

public partial class LinearisationTableView : UserControl
{
    public LinearisationTableView()
    {
        // Builds the XAML-declared controls; without this call the view stays empty.
        InitializeComponent();
    }
}
