using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Common.Services.Update
{
    /// <summary>
    /// Starts programs, documents, folders and links. The form with a time-out runs the program itself
    /// and tells whether it ended in time and its exit code ((false, -1) when it did not); the other
    /// hands the path to the shell, which opens it with its program.
    /// </summary>
    public class ProcessRunner : IProcessRunner
    {
        public async Task<(bool, int)> RunProcess(string pathToExe, string arguments, int timeoutInMs)
        {
            using var process = Process.Start(new ProcessStartInfo(pathToExe, arguments ?? string.Empty) { UseShellExecute = false });
            using var timeout = new CancellationTokenSource(timeoutInMs);
            try
            {
                await process.WaitForExitAsync(timeout.Token);
                return (true, process.ExitCode);
            }
            catch (OperationCanceledException)
            {
                return (false, -1);
            }
        }

        public void RunProcess(string pathToExe, string arguments = null)
        {
            using var process = Process.Start(new ProcessStartInfo(pathToExe, arguments ?? string.Empty) { UseShellExecute = true });
        }
    }
}
