/*
 * Event data that maps string keys to nullable numbers; the dictionary is stored by reference, not
 * copied.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Visuals.LanneRens.ChartSignalHandler;

public class DataChangedEventArgs : EventArgs
{
    public DataChangedEventArgs(Dictionary<string, double?> dataValues)
    {
        DataValues = dataValues;
    }

    public Dictionary<string, double?> DataValues { get; }
}
