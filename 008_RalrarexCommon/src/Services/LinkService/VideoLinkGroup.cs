using System.Collections.Generic;

namespace Ralrarex.Common.Services.LinkService
{
    /// <summary>
    /// The video links of one category.
    /// </summary>
    public class VideoLinkGroup
    {
        public string CategoryDisplayName { get; set; }

        public List<ILink> VideoLinks { get; set; } = new List<ILink>();
    }
}
