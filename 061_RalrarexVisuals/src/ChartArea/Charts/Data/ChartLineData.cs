/*
 * Holds chart line points in an array that can be narrowed to an inclusive X range or reordered,
 * each call replacing the stored array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Ralrarex.Visuals.ChartArea.Charts.Data;

public class ChartLineData : IChartData
{
    private Point[] _data;

    public ChartLineData(IEnumerable<Point> data)
    {
        _data = data.ToArray();
    }

    public void CutDataForXRange(double xRangeMin, double xRangeMax)
    {
        _data = _data.Where(point => point.X >= xRangeMin && point.X <= xRangeMax).ToArray();
    }

    public void OrderByDescending<TKey>(Func<Point, TKey> keySelector)
    {
        // Later calls to GetData see the new order, and a later range cut keeps it because Where
        // preserves order.
        _data = _data.OrderByDescending(keySelector).ToArray();
    }

    public IEnumerable<Point> GetData()
    {
        return _data;
    }
}
