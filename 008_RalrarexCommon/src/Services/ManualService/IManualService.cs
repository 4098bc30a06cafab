/*
 * Lists manual items and supplies a WPF BitmapImage thumbnail for a given manual.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace Ralrarex.Common.Services.ManualService
{
    public interface IManualService
    {
        IEnumerable<ManualItem> ManualItems { get; }
        BitmapImage GetThumbnailImage(ManualItem manual);
    }
}
