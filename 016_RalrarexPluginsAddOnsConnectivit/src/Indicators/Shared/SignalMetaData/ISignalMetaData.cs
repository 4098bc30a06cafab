/*
 * Scaling and range metadata for a signal: optional bounds and their outer limits, scale, offset,
 * unit, auto-range and decimals, plus an IsValid flag and a change event.
 */
using MoreLinq;
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData
{
    public interface ISignalMetaData
    {
        event EventHandler MetaDataChanged;
        bool IsValid { get; }
        double? LowerBound { get; }
        double? UpperBound { get; }
        double? MinLowerBound { get; }
        double? MaxUpperBound { get; }
        double ScaleFactor { get; }
        double Offset { get; }
        string UnitText { get; }
        bool IsAutoRange { get; }
        int SuggestedDecimals { get; }
    }
}
