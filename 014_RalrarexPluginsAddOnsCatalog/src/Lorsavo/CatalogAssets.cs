/*
 * Resolves product and group images inside one catalog asset directory, which is created on
 * construction if it is missing. Product images are loaded here, with the shared fallback image
 * used when the file is absent or loading throws. Group images are returned only as paths, for the
 * caller to load.
 */
using Ralrarex.Common.Logging;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Utils;
using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace Ralrarex.Plugins.AddOns.Catalog.Lorsavo
{
    public class CatalogAssets
    {
        private static readonly ILogger Logger = Logger<CatalogAssets>.Create();

        private readonly string _directory;

        public CatalogAssets(string directory)
        {
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            _directory = directory;
        }

        public BitmapImage GetImage(ProductInfo entry)
        {
            // A null entry or an entry with no image name yields null rather than the fallback, so
            // such products show no image.
            if (entry?.ImageName == null)
            {
                return null;
            }

            try
            {
                var path = Path.Combine(_directory, entry.ImageName);
                if (!File.Exists(path))
                {
                    Logger.Error($"Image file doesn't exist {path}");
                    return Assets.FallbackImage;
                }

                // Whatever TryLoadImage returns is passed on as is; the fallback is used only for
                // a missing file or an exception.
                return Bitmap.TryLoadImage(path);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to load image");
            }

            return Assets.FallbackImage;
        }

        public string GetGroupImagePath(ProductGroup group)
        {
            // A null group or an empty image name gives a null path.
            if (string.IsNullOrEmpty(group?.ImageName))
            {
                return null;
            }

            return Path.Combine(_directory, group.ImageName);
        }
    }
}
