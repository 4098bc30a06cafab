/*
 * Holds a fixed snapshot of histogram bar values as chart data; the input sequence is copied into
 * an array once, at construction.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Visuals.ChartArea.Charts.Data;

public class ChartHistogramBarsData : IChartData
{
    private readonly HistogramBarData[] _data;

    public ChartHistogramBarsData(IEnumerable<HistogramBarData> data)
    {
        _data = data.ToArray();
    }

    public HistogramBarData[] GetData()
    {
        return _data;
    }
}
