/*
 * Holds the editable title text of a chart.
 */
using Ralrarex.Common.ViewModels;

namespace Ralrarex.Visuals.ChartArea.Components;

public interface IChartTitleViewModel
{
    string Title { get; set; }
}
