/*
 * Extends the scrolling over-time chart with state graphs that are drawn on a second Y axis
 * chained to the value axis, next to the value line graphs kept by the base class. One state graph
 * is selected at a time, and its title is persisted through SettingSyncHelper. A saved title is
 * restored either in ReadSettings, when graphs already exist, or while graphs are added, so both
 * call orders end with the saved graph selected. The overrides run the base behaviour inside
 * UI-thread BeginUpdate/EndUpdate batches and extend it to the state axis and state graphs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.Value;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Configuration;
using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.Axes;

namespace Ralrarex.Visuals.ChartArea.Charts.Types;

public class LineOverTimeChartViewModel : OverTimeChartViewModelBase, ILineOverTimeChartViewModel, ICanCarryStateOverTimeGraphs
{
    /// <summary>
    /// Title read from settings; null or empty means no saved selection.
    /// </summary>
    private string _selectedStateGraphTitleFromSetting;
    /// <summary>
    /// Created in InitializeAxes; every state graph is plotted against this axis.
    /// </summary>
    private AxisY _stateYAxis;

    public StateOverTimeGraphs StateOverTimeGraphs { get; private set; } = new();

    public LineOverTimeChartViewModel(IChartAxisConfig xAxisConfig, IChartAxisConfig yAxisConfig,
        ChartSetting chartSetting, IResourceManager resourceManager, Func<double, ITimer> timerFactory)
        : base(xAxisConfig, yAxisConfig, chartSetting, resourceManager, timerFactory)
    { }

    private bool SelectedStateGraphWasDefinedInSetting => !_selectedStateGraphTitleFromSetting.IsNullOrEmpty();

    public StateOverTimeGraph SelectedStateOverTimeGraph
    {
        get => StateOverTimeGraphs.SelectedStateOverTimeGraph;
        set
        {
            // Null is ignored, so the selection cannot be cleared here and an unmatched lookup
            // keeps the current graph.
            if (StateOverTimeGraphs.SelectedStateOverTimeGraph == value || value is null)
                return;

            StateOverTimeGraphs.SelectedStateOverTimeGraph = value;
            NotifyOfPropertyChange();
            // Persists the new selection by title.
            SettingSyncHelper?.WriteSelectedStateGraphTitle(SelectedStateOverTimeGraph.Title);
        }
    }

    public override void ReadSettings()
    {
        base.ReadSettings();

        _selectedStateGraphTitleFromSetting = SettingSyncHelper?.GetSelectedStateGraphTitle();
        TrySetSelectedStateGraphFromSetting();
    }

    public StateOverTimeGraph AddStateGraph(string title, IOverTimeDataSource dataSource,
        IEnumerable<StateOverTimeGraphState> states, bool setAsInitiallySelected = false)
    {
        var newStateGraph = new StateOverTimeGraph(title, Lc, ScrollingAxisX, _stateYAxis,
            dataSource, ChartConfigurator, states);

        StateOverTimeGraphs.Add(newStateGraph);

        // The first graph is always selected. After that, a saved title selects only the graph
        // with that exact title; without a saved title the caller's flag decides. Example: saved
        // title "B", graphs "A" then "B" added: "A" is selected first and "B" replaces it.
        if (SelectedStateOverTimeGraph is null || CheckIfGraphShouldBeSetAsSelected(newStateGraph, setAsInitiallySelected))
            SelectedStateOverTimeGraph = newStateGraph;

        return newStateGraph;
    }

    public void ClearStateGraphs()
    {
        StateOverTimeGraphs.Clear();
    }

    public IValueOverTimeGraph AddGraph(string title, IOverTimeDataSource dataSource,
        System.Windows.Media.Color color)
    {
        var newGraph = new LineOverTimeGraph(title, Lc, ScrollingAxisX, PrimaryAxisY,
            dataSource, color, ChartConfigurator, true);

        return ValueOverTimeGraphs.Add(newGraph);
    }

    public override void ResetData()
    {
        base.ResetData();
        StateOverTimeGraphs.ResetData();
    }

    public override void Dispose()
    {
        StateOverTimeGraphs?.Dispose();
        // Set to null so the null-conditional calls in RefreshGraphs and Dispose skip it
        // afterwards.
        StateOverTimeGraphs = null;

        base.Dispose();
    }

    protected override void RefreshGraphs()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();
            base.RefreshGraphs();
            StateOverTimeGraphs?.Refresh();
            Lc.EndUpdate();
        });
    }

    protected override void InitializeAxes()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();
            base.InitializeAxes();
            _stateYAxis = Lc.ViewXY.YAxes.AddChained(new AxisY());
            Lc.EndUpdate();
        });
    }

    protected override void CustomizeAxes()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();
            base.CustomizeAxes();
            ChartConfigurator.CustomizeAsStateAxis(_stateYAxis);
            Lc.EndUpdate();
        });
    }

    protected override void ActivateRectangleZoom()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();
            base.ActivateRectangleZoom();
            // Zooming on X is enabled and scrolling is stopped so the zoomed region stays in
            // place; DeactivateRectangleZoom restores scrolling.
            ScrollingAxisX.ZoomingEnabled = true;
            ScrollingAxisX.ScrollMode = XAxisScrollMode.None;
            Lc.EndUpdate();
        });
    }

    protected override void DeactivateRectangleZoom()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();
            base.DeactivateRectangleZoom();
            ScrollingAxisX.ZoomingEnabled = false;
            ScrollingAxisX.ScrollMode = XAxisScrollMode.Scrolling;
            Lc.EndUpdate();
        });
    }

    private void TrySetSelectedStateGraphFromSetting()
    {
        if (SelectedStateGraphWasDefinedInSetting && StateOverTimeGraphs.Any())
            SelectedStateOverTimeGraph = StateOverTimeGraphs.FirstOrDefault(graph => graph.Title.Equals(_selectedStateGraphTitleFromSetting));
    }

    private bool CheckIfGraphShouldBeSetAsSelected(StateOverTimeGraph graph, bool setAsInitiallySelectedByCode)
    {
        if (!SelectedStateGraphWasDefinedInSetting)
            return setAsInitiallySelectedByCode;

        // Plain string Equals, so the match is case-sensitive.
        return _selectedStateGraphTitleFromSetting.Equals(graph.Title);
    }
}
