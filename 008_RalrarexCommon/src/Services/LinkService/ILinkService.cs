/*
 * Link lookup contract: one link by id, links filtered by an optional predicate or by group name,
 * and video link groups filtered by an optional predicate. It also inherits the handling of
 * visited state from IVisitedUrisConfigurationHandler.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Common.Services.LinkService
{
    public interface ILinkService : IVisitedUrisConfigurationHandler
    {
        ILink GetLink(string linkId);
        IEnumerable<ILink> GetLinks(Func<ILink, bool> predicate = null);
        IEnumerable<VideoLinkGroup> GetLinkGroups(Func<VideoLinkGroup, bool> predicate = null);
        IEnumerable<ILink> GetLinks(string groupName);
    }
}
