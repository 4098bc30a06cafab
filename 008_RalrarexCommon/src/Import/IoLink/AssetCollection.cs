using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// The images of an IODD file (vendor logo, device symbols and icons), read from beside the
    /// file or from its package on first use and kept; a missing image is null.
    /// </summary>
    public class AssetCollection
    {
        private readonly Iodd _iodd;
        private readonly Dictionary<string, BitmapImage> _assets = new();

        public AssetCollection(IoddInfo ioddInfo)
        {
            _iodd = Iodd.CreateInstance(ioddInfo, null, null, null);
        }

        public BitmapImage GetAsset(string assetName)
        {
            if (string.IsNullOrEmpty(assetName))
            {
                return null;
            }

            if (!_assets.TryGetValue(assetName, out var asset))
            {
                asset = _iodd.ReadAssetValue(assetName);
                _assets[assetName] = asset;
            }

            return asset;
        }
    }
}
