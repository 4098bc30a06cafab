/*
 * Describes one content item: whether it is valid, its context and version, and where to download
 * it.
 */
using System;

namespace Ralrarex.Backend.Contracts
{
    public class ContentInfo
    {
        public bool IsValid { get; set; }
        public string Context { get; set; }
        public string Version { get; set; }
        public Uri DownloadUri { get; set; }
    }
}
