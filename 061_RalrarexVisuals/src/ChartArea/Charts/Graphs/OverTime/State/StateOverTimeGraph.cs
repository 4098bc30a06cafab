/*
 * Draws a state signal over time as colored segments, using one hidden point-line series per
 * configured state; the series are shown only while the graph is selected. DataSource_DataAdded
 * converts incoming data to axis points and queues them in AddedPoints under a lock. Update drains
 * that queue on the UI thread, maps each Y value to the state whose Value lies within 0.5 of it,
 * and adds the point to that state's series at the fixed GraphPosition. Whenever the matched state
 * changes, the previous series is closed at the new X and broken. Every chart change runs on the
 * UI thread inside BeginUpdate/EndUpdate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.ValueAnnotation;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Extensions;
using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.SeriesXY;
using PointTypeEnum = Ralrarex.Visuals.ChartArea.Charts.Data.PointType;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;

public class StateOverTimeGraph : OverTimeGraphBase, ISelectableChartProperty
{
    /// <summary>
    /// Index i here and index i in _pointLineSeriesList refer to the same state; GetActiveSeries
    /// relies on this pairing.
    /// </summary>
    private readonly List<StateOverTimeGraphState> _states;
    private readonly List<PointLineSeries> _pointLineSeriesList = [];

    private bool _isSelected;
    /// <summary>
    /// Series that received the last point; null before any data arrives or after a point matched
    /// no state.
    /// </summary>
    private PointLineSeries? _lastSeries;
    public StateOverTimeGraph(string title, LanneRen lc, AxisX scrollingAxisX, AxisY axisY,
        IOverTimeDataSource dataSource, ChartConfigurator chartConfigurator,
        IEnumerable<StateOverTimeGraphState> states) : base(title, lc, scrollingAxisX, dataSource, new NullValueAnnotationBehaviour())
    {
        // Copied so that later changes to the caller's sequence cannot shift the pairing with the
        // series list.
        _states = states.ToList();

        // Chart is created in Ui-Thread, so we have to work with it somewhen in the same Ui-Thread.
        ChartUtils.ExecuteOnUiThread(() =>
                                     {
                                         Lc.BeginUpdate();
                                         foreach (var state in _states)
                                         {
                                             // Series start hidden; IsSelected toggles their
                                             // visibility.
                                             var pointLineSeries = new PointLineSeries(Lc.ViewXY, scrollingAxisX, axisY)
                                             {
                                                 Visible = false
                                             };
                                             _pointLineSeriesList.Add(pointLineSeries);

                                             chartConfigurator.CustomizeAsStateLine(pointLineSeries, state.Color);

                                             Lc.ViewXY.PointLineSeries.Add(pointLineSeries);
                                         }
                                         Lc.EndUpdate();
                                     });
    }

    /// <summary>
    /// Passed with every point in place of the data's Y, so each graph draws in its own lane and
    /// the state shows only through the series color.
    /// </summary>
    public int GraphPosition { get; set; }

    public bool IsSelected
    {
        get { return _isSelected; }
        set
        {
            // The field is set before the UI-thread action runs and the action reads it, so the
            // visibility applied is whatever value is current when the action executes.
            _isSelected = value;
            ChartUtils.ExecuteOnUiThread(() =>
                                         {
                                             Lc.BeginUpdate();
                                             if (_isSelected)
                                             {
                                                 _pointLineSeriesList.ForEach(line => line.Visible = true);
                                             }
                                             else
                                             {
                                                 _pointLineSeriesList.ForEach(line => line.Visible = false);
                                             }
                                             Lc.EndUpdate();
                                         });
        }
    }

    public override void Dispose()
    {
        ChartUtils.ExecuteOnUiThread(() =>
                                     {
                                         Lc.BeginUpdate();
                                         // Base disposal runs inside the same update batch, before
                                         // the series are removed from the view and disposed.
                                         base.Dispose();
                                         _pointLineSeriesList.ForEach(pointLineSeries => Lc.ViewXY.PointLineSeries.Remove(pointLineSeries));
                                         _pointLineSeriesList.DisposeItems();
                                         Lc.EndUpdate();
                                     });
    }

    public override void ResetData()
    {
        base.ResetData();

        // Chart is created in Ui-Thread, so we have to work with it somewhen in the same Ui-Thread.
        ChartUtils.ExecuteOnUiThread(() =>
                                     {
                                         // Only points are cleared; the series stay in the view
                                         // and keep their visibility.
                                         _pointLineSeriesList.ForEach(pointLineSeries => pointLineSeries.Clear());
                                     });
    }

    public override void Update()
    {
        ChartUtils.ExecuteOnUiThread(() =>
                                     {
                                         Lc.BeginUpdate();
                                         // Locks the same list as DataSource_DataAdded, so no
                                         // points are appended while it is iterated and cleared.
                                         lock (AddedPoints)
                                         {
                                             foreach (var (point, pointType) in AddedPoints)
                                             {
                                                 var activeSeries = GetActiveSeries(point.Y);
                                                 // Example with states 0 and 1 and values 0, 0, 1 at
                                                 // x=1, 2, 3: the first two points go to series 0; at
                                                 // x=3, series 0 gets a closing point and a break,
                                                 // and series 1 starts at x=3, so the color changes
                                                 // exactly at the transition.
                                                 if (activeSeries == _lastSeries)
                                                 {
                                                     _lastSeries?.AddPoint(point.X, GraphPosition, pointType); //Add to same series
                                                     continue;
                                                 }

                                                 // Use a temporal break point in terms of bad signal recognition (bad signal: faultyState <-> signalState 
                                                 _lastSeries?.AddPoint(point.X, GraphPosition, pointType); // close old series
                                                 _lastSeries?.Break();
                                                 // If no state matches, activeSeries is null and
                                                 // nothing new is drawn; the gap lasts until a
                                                 // matching value arrives.
                                                 activeSeries?.AddPoint(point.X, GraphPosition, pointType);
                                                 _lastSeries = activeSeries;
                                             }
                                             AddedPoints.Clear();
                                         }
                                         Lc.EndUpdate();
                                     });
    }

    protected override void DataSource_DataAdded(IOverTimeDataSource sender, IEnumerable<OverTimeGraphData> data)
    {
        lock (AddedPoints)
        {
            foreach (var graphData in data)
            {
                // X is the acquisition time converted to the scrolling axis's value; Y stays the
                // raw state value so Update can match it to a state.
                var x = ScrollingAxisX.DateTimeToAxisValue(graphData.AcquisitionTime);
                var y = graphData.Value;
                AddedPoints.Add((new System.Windows.Point(x, y), PointTypeEnum.DataPoint));
            }
        }
    }

    private PointLineSeries? GetActiveSeries(double stateValue)
    {
        // NaN never matches a state, so it leaves a gap.
        if (double.IsNaN(stateValue))
        {
            return null;
        }

        var idx = 0;
        foreach (var state in _states)
        {
            // A value matches a state if it is less than 0.5 away from the integer state value,
            // and the first match in list order wins. For example, 1.3 matches state 1, while 1.5
            // matches neither 1 nor 2.
            if (Math.Abs(state.Value - stateValue) < 0.5)
            {
                return _pointLineSeriesList[idx];
            }
            idx++;
        }
        return null;
    }
}
