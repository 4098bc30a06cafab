namespace Ralrarex.Visuals.ChartArea.Charts.Sliders;

/// <summary>
/// Adds sliders whose values are their configs' parameters: the slider reads and writes the
/// parameter itself.
/// </summary>
public static class ChartSliderExtensions
{
    public static ChartSlider<double> AddSlider(this IChartViewModel chart, ChartSliderConfig chartSliderConfig)
    {
        return chart.AddSlider<double>(chartSliderConfig, null);
    }

    public static ChartRangeSlider<double> AddRangeSlider(this IChartViewModel chart,
        ChartRangeSliderConfig chartRangeSliderConfig, bool selfLimiting = true)
    {
        return chart.AddRangeSlider<double>(chartRangeSliderConfig, null, null, selfLimiting);
    }
}
