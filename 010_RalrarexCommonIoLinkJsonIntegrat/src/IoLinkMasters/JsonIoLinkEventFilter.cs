namespace Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;

using System;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

public class JsonIoLinkEventFilter : IJsonIoLinkEventFilter
{
    private readonly Func<string, DateTime> _convertEventTimeFunc;
    /// <summary>
    /// Starts at DateTime.MinValue, so on the first scan every event with a parsable time counts as
    /// new.
    /// </summary>
    private DateTime _latestEventTimestamp;

    /// <summary>
    /// Initializes a new instance of the <see cref="JsonIoLinkEventFilter"/> class.
    /// </summary>
    /// <param name="convertEventTimeFunc">Func to convert the date in a <see cref="DateTime"/>.</param>
    public JsonIoLinkEventFilter(Func<string, DateTime>? convertEventTimeFunc = null)
    {
        _convertEventTimeFunc = convertEventTimeFunc ?? ConvertEventTime;
    }

    /// <summary>
    /// Gets IO-Link events that have not been processed yet.
    /// </summary>
    /// <param name="ioLinkEvents">Events to be filtered.</param>
    /// <returns>Filtered <see cref="IoLinkEvent"/>s.</returns>
    public IEnumerable<IoLinkEvent> GetNewEvents(List<(string EventTime, IoLinkEvent IoLinkEvent)>? ioLinkEvents)
    {
        var newEvents = new List<IoLinkEvent>();
        if (ioLinkEvents == null)
        {
            return newEvents;
        }

        // This tracks the newest time across every event in the scan, not just the new ones, so
        // the stored mark moves to the newest time the master reported.
        var latestEventTimestampInThisScan = DateTime.MinValue;
        foreach (var (eventTime, ioLinkEvent) in ioLinkEvents)
        {
            var currentEventTimestamp = _convertEventTimeFunc(eventTime);

            latestEventTimestampInThisScan = currentEventTimestamp > latestEventTimestampInThisScan
                ? currentEventTimestamp
                : latestEventTimestampInThisScan;

            // The comparison is strictly later, so an event stamped exactly at the stored mark is
            // treated as already seen.
            if (currentEventTimestamp > _latestEventTimestamp)
            {
                newEvents.Add(ioLinkEvent);
            }
        }

        // The mark moves only when something new turned up; a scan holding only old events leaves
        // it where it was.
        if (newEvents.Count > 0)
        {
            _latestEventTimestamp = latestEventTimestampInThisScan;
        }

        return newEvents;
    }

    private DateTime ConvertEventTime(string eventTime)
    {
        // An unparsable time turns into DateTime.MinValue, which is never later than the mark, so
        // that event is never reported.
        return DateTime.TryParse(eventTime, out var result)
            ? result
            : DateTime.MinValue;
    }
}
