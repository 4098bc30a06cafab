/*
 * WPF user-control code-behind; its constructor only loads the markup-defined selector layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.ChartArea.Components;

public partial class PropertySelectorView : UserControl
{
    public PropertySelectorView()
    {
        InitializeComponent();
    }
}
