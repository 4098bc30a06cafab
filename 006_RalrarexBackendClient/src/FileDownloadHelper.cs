/*
 * Downloads a URI fully into memory, then saves it under a given name in a target folder, which is
 * created if needed. If creation fails, the file goes to the system temp folder instead. Any
 * existing file with that name is deleted first, and the returned FileInfo is refreshed so it
 * reflects the written file.
 */
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Ralrarex.Backend.Client
{
    public static class FileDownloadHelper
    {
        public static async Task<FileInfo> DownloadFile(System.Uri uri, string fileName, DirectoryInfo targetDirectory)
        {
            var w = new WebClient();
            var downloadDataTaskAsync = await w.DownloadDataTaskAsync(uri);
            if (!targetDirectory.Exists)
            {
                try
                {
                    targetDirectory.Create();
                }
                catch
                {
                    targetDirectory = new DirectoryInfo(Path.GetTempPath());
                }
            }
            var solutionTempFile = new FileInfo(Path.Combine(targetDirectory.FullName, fileName));
            if (solutionTempFile.Exists)
            {
                solutionTempFile.Delete();
            }
            File.WriteAllBytes(solutionTempFile.FullName, downloadDataTaskAsync);
            solutionTempFile.Refresh();
            return solutionTempFile;
        }
    }
}
