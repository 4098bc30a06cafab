/*
 * Each member forwards to one private System.Diagnostics.Stopwatch, so code using IStopwatch
 * measures real time.
 */
namespace Lorsavo.Sdl.SdlClientLibrary.Utils
{
    /// <summary>
    /// IStopwatch over System.Diagnostics.Stopwatch.
    /// </summary>
    public class Stopwatch : IStopwatch
    {
        /// <summary>
        /// Created stopped, so ElapsedMilliseconds reads 0 until Start or Restart is called.
        /// </summary>
        private readonly System.Diagnostics.Stopwatch _stopwatch = new();

        public long ElapsedMilliseconds => _stopwatch.ElapsedMilliseconds;
        public void Start() => _stopwatch.Start();
        public void Stop() => _stopwatch.Stop();
        public void Reset() => _stopwatch.Reset();
        public void Restart() => _stopwatch.Restart();
    }
}
