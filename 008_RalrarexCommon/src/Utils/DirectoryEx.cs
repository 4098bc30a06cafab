using System.IO;

namespace Ralrarex.Common.Utils
{
    public static class DirectoryEx
    {
        /// <summary>
        /// The path itself when it is a folder that exists, else its nearest folder above that
        /// exists; null when none does.
        /// </summary>
        public static string GetFirstExistentDirectory(this string path)
        {
            while (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
            {
                path = Path.GetDirectoryName(path);
            }

            return string.IsNullOrEmpty(path) ? null : path;
        }
    }
}
