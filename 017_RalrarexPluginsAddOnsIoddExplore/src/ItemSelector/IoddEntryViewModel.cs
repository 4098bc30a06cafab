/*
 * Selector entry for one device from an IODD index, showing the device name with its numeric
 * device ID on the right and both in the tooltip. Besides the base filtering, an extended filter
 * matches the filter text against the device ID and, by looking up the full IODD through the
 * manager, against each device variant's product ID.
 */
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Visuals.UserControls.ViewModels;
using System;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector
{
    public class IoddEntryViewModel : ItemSelectorTwoStringsViewModel
    {
        private readonly IIoddManager _ioddManager;

        public IoddEntryViewModel(IoddIndexInfo ioddIndexInfo, int vendorId, string vendorName, IIoddManager ioddManager)
            : base(ioddIndexInfo, true)
        {
            if (ioddIndexInfo == null) throw new ArgumentNullException(nameof(ioddIndexInfo));

            _ioddManager = ioddManager;
            Text = IoddIndexInfo.DeviceName;
            RightText = IoddIndexInfo.DeviceId.ToString();
            VendorId = vendorId;
            VendorName = vendorName;
            ToolTipText = "Device ID:\t" + RightText + "\n" + Text;
            ExtendedFilter = MatchesDeviceIdOrArticleNumber;
        }

        public IoddIndexInfo IoddIndexInfo => ItemModel as IoddIndexInfo;
        public int VendorId { get; }
        public string VendorName { get; }

        private bool MatchesDeviceIdOrArticleNumber(string filterText)
        {
            if (string.IsNullOrEmpty(filterText)) return false;

            // A plain case-sensitive substring test on the ID text, e.g. filter "12" matches
            // device ID 3120.
            if (RightText.Contains(filterText))
                return true;

            // on filterText change, the article number needs to be checked as well;
            // retrieve new iodd from ioddManager and check the product ids for the filterText
            if (ItemModel is IoddIndexInfo ioddIndexInfo)
            {
                // Each filter call does a fresh lookup; a null manager or unknown vendor/device
                // pair ends in false.
                var iodd = _ioddManager?.FindIodd(VendorId, ioddIndexInfo.DeviceId);
                if (iodd != null)
                {
                    // Product IDs are compared case-insensitively by lowering both sides; a null
                    // variant list or no match gives false.
                    return iodd.DeviceVariants?.FirstOrDefault
                    (d => d.ProductId.ToLower().Contains(filterText.ToLower())) != null;
                }
            }

            return false;
        }
    }
}
