using System;
using System.Globalization;

namespace Ralrarex.Common.Services.LinkService
{
    /// <summary>
    /// Tells what a link (a help video) belongs to, from its properties: a catalog product, the
    /// connection dialog of a master type, a master type or a sensor (vendor and device id).
    /// </summary>
    public static class LinkExtensions
    {
        /// <summary>
        /// True for a link whose property CatalogId is the id of this catalog product.
        /// </summary>
        public static bool IsCatalogLink(this ILink link, int catalogId)
        {
            return HasProperty(link, "CatalogId", catalogId.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// True for a link whose property ConnectionDialog is the master type the dialog connects.
        /// </summary>
        public static bool IsConnectionDialogLink(this ILink link, string masterType)
        {
            return HasProperty(link, "ConnectionDialog", masterType);
        }

        /// <summary>
        /// True for a link whose property MasterType is the type of the master shown.
        /// </summary>
        public static bool IsMasterInfoLink(this ILink link, string masterType)
        {
            return HasProperty(link, "MasterType", masterType);
        }

        /// <summary>
        /// True for a link whose properties VendorId and DeviceId are those of the sensor shown.
        /// </summary>
        public static bool IsSensorInfoLink(this ILink link, int vendorId, int deviceId)
        {
            return HasProperty(link, "VendorId", vendorId.ToString(CultureInfo.InvariantCulture))
                   && HasProperty(link, "DeviceId", deviceId.ToString(CultureInfo.InvariantCulture));
        }

        private static bool HasProperty(ILink link, string name, string expected)
        {
            return expected != null
                   && link.Properties != null
                   && link.Properties.TryGetValue(name, out var value)
                   && Convert.ToString(value, CultureInfo.InvariantCulture) == expected;
        }
    }
}
