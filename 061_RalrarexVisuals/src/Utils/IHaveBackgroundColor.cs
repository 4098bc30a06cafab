/*
 * Exposes a WPF media color as the background, which can be read and set.
 */
using System.Windows.Media;

namespace Ralrarex.Visuals.Utils
{
    public interface IHaveBackgroundColor
    {
        Color BackgroundColor { get; set; }
    }
}
