/*
 * Downloads a content file into the system temp folder after checking connectivity and resolving
 * the content id to a download URI. The public method asks the network service whether the machine
 * is online, then asks the content client for matching entries and streams the first entry's URI
 * to disk. The private overload streams the HTTP body in 8 KB chunks and reports progress text. If
 * no data arrives for 10 seconds, or any step fails, it deletes the partial file and rethrows.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Services.Download;

public class DownloadService : IDownloadService
{
    private const int BufferSize = 8192;

    private readonly IContentClient _contentClient;
    private readonly INetworkStateService _networkStateService;

    public DownloadService(IContentClient contentClient, INetworkStateService networkStateService)
    {
        _contentClient = contentClient;
        _networkStateService = networkStateService;
    }

    public async Task<FileInfo?> DownloadFile(string id, string fileName, IProgress<string>? progress = null)
    {
        // The offline case throws instead of returning null, so callers can tell a network failure
        // from "no content found".
        if (!await _networkStateService.GetIsConnectedToInternet())
        {
            throw new Exception($"{fileName} cannot be downloaded due to network connection issues.");
        }

        // Only the first result is downloaded. An empty result list yields null.
        var results = (await _contentClient.GetContent(id, fileName)).ToList();
        if (results.Any())
        {
            return await DownloadFile(results.First().DownloadUri, fileName, progress);
        }

        return null;
    }

    private static async Task<FileInfo?> DownloadFile(Uri uri, string fileName, IProgress<string>? progress)
    {
        using var httpClient = new HttpClient();
        // ResponseHeadersRead returns once the headers arrive, so the body is streamed rather than
        // buffered in memory. A non-success status then throws before any file is touched.
        using var response = await httpClient.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead);
        response.EnsureSuccessStatusCode();

        // ContentLength is null when the server sends no length, and in that case no progress is
        // reported.
        var totalBytes = response.Content.Headers.ContentLength;
        var totalMb = totalBytes.ToMb();
        var destinationPath = Path.Combine(Path.GetTempPath(), fileName);
        var fileInfo = new FileInfo(destinationPath);
        // An existing file with the same name in the temp folder is replaced rather than appended
        // to.
        if (fileInfo.Exists)
        {
            fileInfo.Delete();
        }

        // Abort when no data arrives within the timeout
        using var timeoutCts = new CancellationTokenSource();
        timeoutCts.CancelAfter(TimeSpan.FromSeconds(10));

        try
        {
            await using var fileStream = new FileStream(destinationPath, FileMode.Create,
                FileAccess.Write, FileShare.None, BufferSize, true);
            await using var httpStream = await response.Content.ReadAsStreamAsync(timeoutCts.Token);

            var buffer = new byte[BufferSize];
            long totalRead = 0;

            while (true)
            {
                // The timer is re-armed before each read, so the 10-second limit applies to each
                // stalled read, not to the whole download. Each time the token expires, ReadAsync
                // throws and the catch block runs.
                timeoutCts.CancelAfter(TimeSpan.FromSeconds(10));
                var bytesRead = await httpStream.ReadAsync(buffer, timeoutCts.Token);
                if (bytesRead == 0)
                {
                    break;
                }

                await fileStream.WriteAsync(buffer.AsMemory(0, bytesRead), timeoutCts.Token);
                totalRead += bytesRead;

                if (totalBytes.HasValue && progress != null)
                {
                    var percent = totalRead.ToPercent(totalBytes.Value);
                    var mb = totalRead.ToMb();
                    progress.Report($"Downloading... {mb:F1} MB / {totalMb:F1} MB ({percent}%)");
                }
            }

            // Refresh updates the cached length and existence, so the returned FileInfo describes
            // the finished file.
            fileInfo.Refresh();
            return fileInfo;
        }
        catch
        {
            // Cleanup
            if (fileInfo.Exists)
            {
                // Removes the partly written file on any failure. The throw then passes the
                // original exception up unchanged.
                fileInfo.Delete();
            }

            throw;
        }
    }
}
