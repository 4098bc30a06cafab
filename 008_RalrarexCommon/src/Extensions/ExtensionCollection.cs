using System;
using System.Collections.Generic;
using Ralrarex.Backend.Contracts;

namespace Ralrarex.Common.Extensions
{
    /// <summary>
    /// The add-on licences of a user as cached on disk, valid offline until ExpirationDate.
    /// </summary>
    public class ExtensionCollection
    {
        public List<ExtensionInfo> Extensions { get; set; } = new List<ExtensionInfo>();

        public DateTime ExpirationDate { get; set; }
    }
}
