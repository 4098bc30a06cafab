namespace Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;

/// <summary>
/// Takes events tagged with the time the master reported and returns only those counted as new.
/// </summary>
public interface IJsonIoLinkEventFilter
{
    IEnumerable<IoLinkEvent> GetNewEvents(List<(string EventTime, IoLinkEvent IoLinkEvent)> ioLinkEvents);
}
