using System;
using System.Globalization;

namespace Ralrarex.Common.Services.LinkService
{
    /// <summary>
    /// Tells what a link (a help video) belongs to, from its properties.
    /// </summary>
    public static class LinkExtensions
    {
        /// <summary>
        /// True for a link whose property CatalogId is the id of this catalog product.
        /// </summary>
        public static bool IsCatalogLink(this ILink link, int catalogId)
        {
            return link.Properties != null
                   && link.Properties.TryGetValue("CatalogId", out var value)
                   && Convert.ToString(value, CultureInfo.InvariantCulture) == catalogId.ToString(CultureInfo.InvariantCulture);
        }
    }
}
