using System.Globalization;
using System.IO;

namespace Ralrarex.Common.DefaultData
{
    /// <summary>
    /// Finds the newest of the folders named by date (e.g. 20240131 for the format yyyyMMdd) in which
    /// a data folder keeps its releases.
    /// </summary>
    public static class SubDirectoryProvider
    {
        /// <summary>
        /// The subfolder whose name, read in the given format, is the latest date; the folder itself
        /// when it holds none (it may not exist yet); null for no path.
        /// </summary>
        public static DirectoryInfo GetMostRecentDateTimeSubDirectory(string path, string dateTimeFormat)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            var directory = new DirectoryInfo(path);
            if (!directory.Exists)
            {
                return directory;
            }

            return directory.GetDirectories()
                .Select(subDirectory => (Directory: subDirectory,
                    IsDate: DateTime.TryParseExact(subDirectory.Name, dateTimeFormat, CultureInfo.InvariantCulture,
                        DateTimeStyles.None, out var date), Date: date))
                .Where(entry => entry.IsDate)
                .OrderByDescending(entry => entry.Date)
                .Select(entry => entry.Directory)
                .FirstOrDefault() ?? directory;
        }
    }
}
