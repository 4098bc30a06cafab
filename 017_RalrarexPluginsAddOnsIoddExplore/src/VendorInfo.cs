/*
 * Holder with get-only properties for one vendor's ID, name, logo, URL, text and device index
 * entries, all set in the constructor.
 */
using Ralrarex.Common.Import.IoLink;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;

namespace Ralrarex.Plugins.AddOns.IoddExplorer
{
    public class VendorInfo
    {
        public VendorInfo(int id, string name, BitmapImage logo, string url, Dictionary<int, IoddIndexInfo> iodds, string text)
        {
	        Id = id;
	        Name = name;
	        Logo = logo;
	        Url = url;
	        // Only the dictionary's values are kept, copied into a new list, so the int keys are
	        // dropped and later changes to the dictionary don't show here.
	        IoddIndexInfos = iodds.Values.ToList();
	        Text = text;
        }

        public IList<IoddIndexInfo> IoddIndexInfos { get; }

        public int Id { get; }

        public string Name { get; }

        public BitmapImage Logo { get; }

        public string Url { get; }

        public string Text { get; }
    }
}
