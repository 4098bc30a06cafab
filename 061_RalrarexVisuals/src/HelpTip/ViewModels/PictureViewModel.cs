/*
 * Loads an image from a path or URI in order to size a picture entry. It stores the source string
 * as Content and the scaled pixel size as Width and Height.
 */
using System;
using System.Windows.Media.Imaging;

namespace Ralrarex.Visuals.HelpTip.ViewModels;

public class PictureViewModel : ViewModelBase
{
    private int _height;
    private int _width;

    public PictureViewModel(string header, string source, float scale = 1)
    {
        Header = header;
        Content = source;
        // If building the URI or loading the image throws, the exception is swallowed and both
        // sizes stay 0 rather than the base default of 400.
        try
        {
            var image = new BitmapImage();
            image.BeginInit();
            image.UriSource = new Uri(source);
            image.EndInit();
            // A 200 by 100 pixel image with scale 1.5 gives Height 150 and Width 300; the int cast
            // truncates any fraction.
            _height = (int)(image.PixelHeight * scale);
            _width = (int)(image.PixelWidth * scale);
        }
        catch
        {
        }
    }

    public string Header { get; }

    public override int Height
    {
        get => _height;
        set => _height = value;
    }

    public override int Width
    {
        get => _width;
        set => _width = value;
    }
}
