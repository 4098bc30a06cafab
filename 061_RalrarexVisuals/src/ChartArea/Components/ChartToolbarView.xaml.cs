/*
 * WPF user-control code-behind; its constructor only loads the markup-defined toolbar layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.ChartArea.Components;

public partial class ChartToolbarView : UserControl
{
    public ChartToolbarView()
    {
        InitializeComponent();
    }
}
