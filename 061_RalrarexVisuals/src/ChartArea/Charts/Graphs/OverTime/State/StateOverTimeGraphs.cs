/*
 * Keeps a collection of state-over-time graphs with at most one selected. Changing the selection
 * sets IsSelected on every graph, so only the selected graph shows its series. Refresh asks each
 * graph to draw its queued points, ResetData clears their data, and Clear or Dispose drop the
 * selection and dispose all graphs on the UI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralrarex.Common.Utils;
using MoreLinq.Extensions;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;

public class StateOverTimeGraphs : IEnumerable<StateOverTimeGraph>, IDisposable, ICanResetData
{
    public ObservableCollection<StateOverTimeGraph> Graphs { get; } = new();

    private StateOverTimeGraph? _selectedStateOverTimeGraph;
    public StateOverTimeGraph? SelectedStateOverTimeGraph
    {
        get => _selectedStateOverTimeGraph;
        set
        {
            // Assigning the graph that is already selected does nothing, so visibility is not
            // reapplied.
            if (_selectedStateOverTimeGraph == value)
            {
                return;
            }

            _selectedStateOverTimeGraph = value;

            UpdateSelectedStateLiveGraph();
        }
    }

    public void ResetData()
    {
        Graphs.ForEach(graph => graph.ResetData());
    }

    public void Dispose()
    {
        Clear();
    }

    public IEnumerator<StateOverTimeGraph> GetEnumerator()
    {
        return Graphs.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public void Clear()
    {
        // Chart is created in Ui-Thread, so we have to work with it somewhen in the same Ui-Thread.
        ChartUtils.ExecuteOnUiThread(() =>
        {
            // The field is cleared directly rather than through the setter, so no graph's
            // IsSelected is changed before the graphs are disposed.
            _selectedStateOverTimeGraph = null;
            Graphs.DisposeItems();
        });
    }

    public void Add(StateOverTimeGraph graph)
    {
        Graphs.Add(graph);
    }

    public void Refresh()
    {
        foreach (var graph in Graphs)
        {
            graph.Update();
        }
    }

    private void UpdateSelectedStateLiveGraph()
    {
        foreach (var graph in Graphs)
        {
            // A null selection deselects every graph.
            graph.IsSelected = graph.Equals(SelectedStateOverTimeGraph);
        }
    }
}
