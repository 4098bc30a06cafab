/*
 * Draws a value that switches between levels, such as 0 and 1, as a stepped line with no value
 * annotations. When a new value differs from the previous one by more than 0.5, an extra point is
 * inserted at the new time with the previous value. The line then rises or falls vertically
 * instead of sloping between samples.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using ElvaRo.WPF.Charting.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.ValueAnnotation;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.Value;

public class BinaryLineOverTimeGraph : LineOverTimeGraphBase
{
    #region Fields

    /// <summary>
    /// -1 marks that no value has been seen yet, so the first sample never counts as a step.
    /// </summary>
    private double _lastValueY = -1;

    #endregion Fields

    #region Constructors (1)

    public BinaryLineOverTimeGraph(string title, ElvaRo.WPF.Charting.LanneRen lc,
        AxisX scrollingAxisX, PrimaryAxisY axisY, IOverTimeDataSource dataSource, Color color,
        ChartConfigurator chartConfigurator)
        : base(title, lc, scrollingAxisX, axisY, dataSource, color, chartConfigurator, new NullValueAnnotationBehaviour())
    {
    }

    #endregion Constructors

    protected override void CustomizePointLineSeries()
    {
        ChartConfigurator.CustomizeAsBinaryLine(PointSeries, Color);
    }

    #region Methods

    protected override void DataSource_DataAdded(IOverTimeDataSource sender, IEnumerable<OverTimeGraphData> data)
    {
        lock (AddedPoints)
        {
            foreach (var dataEntry in data)
            {
                var xValue = ScrollingAxisX.DateTimeToAxisValue(dataEntry.AcquisitionTime);
                var newValueY = dataEntry.Value;

                // Example: a last value of 0 and a new value of 1 at X = 10 add (10, 0) as an
                // artificial point and then (10, 1).
                if (BitShiftDetected(newValueY))
                {
                    var artificialPoint = new System.Windows.Point(xValue, _lastValueY);
                    AddedPoints.Add((artificialPoint, Data.PointType.ArtificialPoint));
                }

                AddedPoints.Add((new(xValue, newValueY), Data.PointType.DataPoint));
                _lastValueY = newValueY;
            }
        }
    }

    #endregion Methods

    #region Private Methods (1)

    private bool BitShiftDetected(double newValueY)
    {
        if (Math.Abs(_lastValueY - -1) < 0.1)
            return false;

        return Math.Abs(_lastValueY - newValueY) > 0.5;
    }

    #endregion Private Methods
}
