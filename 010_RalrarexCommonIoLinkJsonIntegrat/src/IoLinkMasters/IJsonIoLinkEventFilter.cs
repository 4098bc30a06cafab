namespace Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;

/// <summary>
/// Takes events tagged with their group and returns only those counted as new.
/// </summary>
public interface IJsonIoLinkEventFilter
{
    IEnumerable<IoLinkEvent> GetNewEvents(List<(string group, IoLinkEvent origEvent)> ioLinkEvents);
}
