using System.IO;
using System.Linq;
using System.Windows.Media;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Values made fit for the screen and the file system.
    /// </summary>
    public static class PresentationEx
    {
        public static SolidColorBrush ToSolidColorBrush(this Color color)
        {
            return new SolidColorBrush(color);
        }

        /// <summary>
        /// The name with each character that a file name may not hold replaced by '_'.
        /// </summary>
        public static string CreateValidFileName(this string fileName)
        {
            var invalid = Path.GetInvalidFileNameChars();
            return new string(fileName.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }
    }
}
