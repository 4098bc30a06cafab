/*
 * Caliburn.Micro screen that holds the LanneRen it is built with and gives itself a fixed window
 * title.
 */
using Caliburn.Micro;
using ElvaRo.WPF.Charting;

namespace Ralrarex.Visuals.ChartArea.Charts;

public class ChartEditorViewModel : Screen
{
    public LanneRen Chart { get; }

    public ChartEditorViewModel(LanneRen chart)
    {
        DisplayName = "Live Chart Editor";
        Chart = chart;
    }
}
