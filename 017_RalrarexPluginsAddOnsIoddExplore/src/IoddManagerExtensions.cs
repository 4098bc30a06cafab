/*
 * Builds one VendorInfo per vendor in the IODD manager's index, taking vendor text, URL and logo
 * from that vendor's device descriptions.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.IoddExplorer
{
    public static class IoddManagerExtensions
    {
        public static IEnumerable<VendorInfo> GetVendorInfos(this IIoddManager ioddManager)
        {
            var vendorInfos = new List<VendorInfo>();
            foreach (var (vendorId, vendorIndex) in ioddManager.GetIoddsByVendor().ToTuples())
            {
                var iodds = GetIodds(vendorIndex.Devices.Values, vendorId, ioddManager);
                var firstIodd = iodds.FirstOrDefault();
                // Text and URL come from the first device only; they are null when the vendor has
                // no devices or that first description is null.
                var firstCompanyText = firstIodd?.VendorText;
                var firstCompanyUrl = firstIodd?.VendorUrl;
                // The logo comes from the first description whose logo is not the fallback image,
                // so a vendor whose first device lacks a logo can still show one; it is null when
                // none has one.
                var firstCompanyLogo = iodds.FirstOrDefault(x => x != null && !Assets.IsFallbackImage(x.VendorLogo))?.VendorLogo;

                var vendorInfo = new VendorInfo(vendorId, vendorIndex.VendorName, firstCompanyLogo, firstCompanyUrl, vendorIndex.Devices, firstCompanyText);
                vendorInfos.Add(vendorInfo);
            }

            return vendorInfos;
        }

        /// <summary>
        /// Lazy: each enumeration of the result calls FindIodd again for every index entry without
        /// a loaded Iodd, and entries may be null, which the caller's null checks allow for.
        /// </summary>
        private static IEnumerable<Iodd> GetIodds(IEnumerable<IoddIndexInfo> indexInfos, int vendorId, IIoddManager ioddManager)
        {
            foreach (var indexInfo in indexInfos)
            {
                yield return indexInfo.Iodd ?? ioddManager.FindIodd(vendorId, indexInfo.DeviceId);
            }
        }
    }
}
