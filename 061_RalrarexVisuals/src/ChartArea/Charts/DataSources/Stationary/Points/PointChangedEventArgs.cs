/*
 * Carries both coordinates of a point after one of them changed, as read-only values.
 */
using System;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Points;

public class PointChangedEventArgs : EventArgs
{
    public PointChangedEventArgs(double xValue, double yValue)
    {
        XValue = xValue;
        YValue = yValue;
    }

    public double XValue { get; }
    public double YValue { get; }
}
