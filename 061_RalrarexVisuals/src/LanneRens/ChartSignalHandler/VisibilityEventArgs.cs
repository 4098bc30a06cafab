/*
 * Event data naming one signal and whether it is now visible; both values are fixed at
 * construction.
 */
using System;

namespace Ralrarex.Visuals.LanneRens.ChartSignalHandler;

public class VisibilityEventArgs : EventArgs
{
    public VisibilityEventArgs(string signalId, bool isVisible)
    {
        SignalId = signalId;
        IsVisible = isVisible;
    }

    public string SignalId { get; }

    public bool IsVisible { get; }
}
