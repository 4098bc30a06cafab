/*
 * Downloads a file by id and name asynchronously, returns its FileInfo, and takes an optional
 * string progress reporter.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Ralrarex.Common.Services.Download
{
    public interface IDownloadService
    {
        Task<FileInfo> DownloadFile(string id, string fileName, IProgress<string> progress = null);
    }
}
