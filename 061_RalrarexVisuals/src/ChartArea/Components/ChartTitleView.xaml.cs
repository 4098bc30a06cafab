/*
 * WPF user-control code-behind; its constructor only loads the markup-defined title layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.ChartArea.Components;

public partial class ChartTitleView : UserControl
{
    public ChartTitleView()
    {
        InitializeComponent();
    }
}
