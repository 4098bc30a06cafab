/*
 * Runs external executables in two ways: an awaitable overload with a timeout in milliseconds that
 * returns a bool and int pair, or a void overload with optional arguments.
 */
using System.Threading.Tasks;

namespace Ralrarex.Common.Services.Update
{
    public interface IProcessRunner
    {
        Task<(bool, int)> RunProcess(string pathToExe, string arguments, int timeoutInMs);
        void RunProcess(string pathToExe, string arguments = null);
    }
}
