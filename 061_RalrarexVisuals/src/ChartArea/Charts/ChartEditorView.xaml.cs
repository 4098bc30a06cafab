/*
 * Code-behind for the Metro-style window that hosts the chart editor.
 */
using MahApps.Metro.Controls;

namespace Ralrarex.Visuals.ChartArea.Charts;

public partial class ChartEditorView : MetroWindow
{
    public ChartEditorView()
    {
        InitializeComponent();
    }
}
