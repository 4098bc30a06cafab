/*
 * Loads the help links once, at construction, and answers every lookup from that list, while the
 * visited addresses live in the configuration. GetLink returns the first link with the id, or
 * null. GetLinks and GetLinkGroups filter lazily, and a null predicate keeps everything.
 * SetVisited and WasVisited compare addresses by their string form and read the configuration
 * again on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Services.LinkService;

namespace Ralrarex.Ui.Services;

/// <summary>
/// The links of Assets/Help/links.json; a link with a Group is a help video of that category. The
/// addresses the user opened are kept in the configuration.
/// </summary>
public class LinkService : ILinkService
{
    private readonly IConfigurationService _configurationService;
    private readonly List<Link> _links;

    public LinkService(IPathConfiguration pathConfiguration, IConfigurationService configurationService)
    {
        _configurationService = configurationService;
        // A missing links.json leaves this list empty, so every lookup then finds nothing.
        _links = HelpContent.Read<Link>(pathConfiguration.AssetsPath, "links.json");
    }

    public ILink GetLink(string linkId)
    {
        return _links.FirstOrDefault(l => l.Id == linkId);
    }

    public IEnumerable<ILink> GetLinks(Func<ILink, bool> predicate = null)
    {
        return _links.Where(l => predicate?.Invoke(l) ?? true);
    }

    public IEnumerable<VideoLinkGroup> GetLinkGroups(Func<VideoLinkGroup, bool> predicate = null)
    {
        // Links with a null or empty Group are dropped before grouping, giving one VideoLinkGroup
        // per distinct name, and the predicate then judges whole groups.
        return _links.Where(l => !string.IsNullOrEmpty(l.Group)).GroupBy(l => l.Group)
            .Select(g => new VideoLinkGroup { CategoryDisplayName = g.Key, VideoLinks = g.Cast<ILink>().ToList() })
            .Where(g => predicate?.Invoke(g) ?? true);
    }

    public IEnumerable<ILink> GetLinks(string groupName)
    {
        return _links.Where(l => l.Group == groupName);
    }

    public void SetVisited(IHaveVisitedState link)
    {
        var visited = _configurationService.GetConfig<VisitedUris>();
        // Only an address not stored yet is added and saved, so a repeat leaves the configuration
        // untouched; a null link or address does nothing.
        if (link?.Address != null && !visited.Addresses.Contains(link.Address.ToString()))
        {
            visited.Addresses.Add(link.Address.ToString());
            _configurationService.SetConfig(visited);
        }
    }

    public bool WasVisited(IHaveVisitedState link)
    {
        return link?.Address != null && _configurationService.GetConfig<VisitedUris>().Addresses.Contains(link.Address.ToString());
    }

    public class Link : ILink
    {
        public string Id { get; set; }

        public Uri Address { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The category of a help video.
        /// </summary>
        public string Group { get; set; }

        public Dictionary<string, object> Properties { get; set; } = new Dictionary<string, object>();
    }

    [Guid("6E0F1D5A-3C9B-4B8E-9A51-2F7C4D8E1B03")]
    public class VisitedUris : IConfigurationObject
    {
        public List<string> Addresses { get; set; } = new List<string>();
    }
}
