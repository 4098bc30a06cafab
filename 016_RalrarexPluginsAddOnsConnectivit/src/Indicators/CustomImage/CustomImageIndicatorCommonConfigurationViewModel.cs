/*
 * Lets the user pick an image file for a custom image indicator and keeps the image both as a
 * displayed ImageSource and as encoded bytes in the shared configuration data object. SelectImage
 * gets a path from the injected provider or a file dialog, rejects missing or oversized files with
 * an error dialog, loads the image, shrinks it when it is far larger than the display area, and
 * assigns it through the Image setter, which re-encodes BitmapSource values into _data.Image.
 * Persistence copies those bytes in and out, and InitImage rebuilds the displayed image from them,
 * falling back to the source's default value.
 */
using Ralrarex.Common.Persistance;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CustomImage
{
    public class CustomImageIndicatorCommonConfigurationViewModel : IndicatorSubConfigurationItemBase
    {
        /// <summary>
        /// Dialog filter with one entry for common image extensions and one for all files.
        /// </summary>
        private const string FileFilter = "Image Files(*.BMP;*.JPG;*.GIF;*.PNG;*.TIF)|*.BMP;*.JPG;*.GIF;*.PNG;*.TIF|All files (*.*)|*.*";
        /// <summary>
        /// 5 * 1024 * 1024 = 5,242,880 bytes; a file of exactly this length is still accepted
        /// because the check uses &lt;=.
        /// </summary>
        private const long MaximumFileSize = 5 * 1024 * 1024; // 5 MB
        /// <summary>
        /// Display bounds used by GetImageFromPath to compute the shrink factor.
        /// </summary>
        private const int MaxPixelWidth = 770;
        private const int MaxPixelHeight = 346;

        private readonly CustomImageIndicatorConfigurationData _data;
        /// <summary>
        /// Returns a path, or null when nothing was chosen; it can be replaced through the
        /// constructor and defaults to the file dialog.
        /// </summary>
        private readonly Func<string> _filePathProvider;
        private readonly ICustomContentSource _source;
        private readonly IWindowManager _windowManager;
        private ImageSource _image;

        public override string Name { get; } = "Common";

        public CustomImageIndicatorCommonConfigurationViewModel(IWindowManager windowManager, CustomImageIndicatorConfigurationData data, ITileContentSource source, Func<string> filePathProvider = null)
        {
            this._windowManager = windowManager;
            this._data = data;
            // Null when the source does not implement ICustomContentSource, and then no default
            // image is available.
            this._source = source as ICustomContentSource;
            this._filePathProvider = filePathProvider ?? GetFilePathFromDialog;

            // Builds the displayed image before any binding reads Image.
            InitImage();
        }

        public ImageSource Image
        {
            get => _image;
            // Routed through SetImage so that assigning an image also updates the stored bytes.
            set => SetImage(value);
        }

        public override PersistentData GetPersistentData() => this._data;

        public override void FillPersistentData(PersistentData data)
        {
            if (!(data is CustomImageIndicatorConfigurationData imagePersistentData))
            {
                return;
            }

            // Copies the byte array reference held by this view model's data into the target.
            imagePersistentData.Image = this._data.Image;
        }

        public override void ReadPersistentData(PersistentData data)
        {
            if (!(data is CustomImageIndicatorConfigurationData imagePersistentData))
            {
                return;
            }

            // The stored bytes change here, and the displayed image is rebuilt from them in
            // InitImage before a change notification is raised.
            this._data.Image = imagePersistentData.Image;
            InitImage();
            this.NotifyOfPropertyChange(nameof(this.Image));
        }

        public async Task SelectImage()
        {
            string path = this._filePathProvider();
            // A null path means the dialog was cancelled; existence is tested before size because
            // FileInfo.Length throws for a missing file.
            if (path == null || !await FileExists(path))
            {
                return;
            }

            if (!await FileIsWithinSizeLimit(path))
            {
                return;
            }

            this.Image = GetImageFromPath(path);
        }

        private string GetFilePathFromDialog()
        {
            var dialog = new FileSystemDialog();
            bool? dialogResult = dialog.OpenSelectFile(false, FileFilter);

            // Both false and null dialog results count as cancel.
            return dialogResult != true
                    ? null
                    : dialog.Result;
        }

        private void InitImage()
        {
            // Writes the field directly and bypasses SetImage, so the bytes are not re-encoded and
            // no notification is raised; saved bytes take priority over the source's default
            // value.
            this._image = Bitmap.FromBytes(this._data.Image) ?? this._source?.DefaultValue as ImageSource;
        }

        private void SetImage(ImageSource value)
        {
            // Set returns true only when the value changed; only a BitmapSource can be encoded, so
            // any other ImageSource is shown but leaves the stored bytes as they were.
            if (this.Set(ref this._image, value) && this._image is BitmapSource bitmapSource)
            {
                this._data.Image = Bitmap.ToBytes(bitmapSource);
            }
        }

        private async Task<bool> FileExists(string path)
        {
            if (File.Exists(path))
            {
                return true;
            }

            // Shows a modal error and returns false so that SelectImage stops.
            await this._windowManager.ShowDialogAsync(new DialogViewModel("Error opening file",
                                                                                      "File doesn't exist",
                                                                                      DialogSize.Medium,
                                                                                      DefaultButtons.Ok));
            return false;
        }

        private async Task<bool> FileIsWithinSizeLimit(string path)
        {
            if (new FileInfo(path).Length <= MaximumFileSize)
            {
                return true;
            }

            await this._windowManager.ShowDialogAsync(new DialogViewModel("Error opening file",
                                                          "File size exceeds limit of 5 Megabyte",
                                                          DialogSize.Medium,
                                                          DefaultButtons.Ok));
            return false;
        }

        private static BitmapImage GetImageFromPath(string path)
        {
            BitmapImage source = Bitmap.LoadImage(path);
            // Uses the smaller of the width and height ratios; for example, 1540x692 gives
            // min(0.5, 0.5) = 0.5.
            double scale = Math.Min((double)MaxPixelWidth / source.PixelWidth, (double)MaxPixelHeight / source.PixelHeight);

            // Resize if too big
            if (scale < 0.68)
            {
                // Only images well beyond the bounds are shrunk: 1540x692 at scale 0.5 gets width
                // 770, while 1000x400 at scale 0.77 is left as it is, even though it is wider than
                // 770.
                source = Bitmap.Resize(source, (int)(source.PixelWidth * scale));
            }

            return source;
        }
    }
}
