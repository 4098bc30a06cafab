namespace Lorsavo.Sdl.SdlClientLibrary.Utils
{
    /// <summary>
    /// A stopwatch that tests can replace.
    /// </summary>
    public interface IStopwatch
    {
        long ElapsedMilliseconds { get; }
        void Start();
        void Stop();
        void Reset();
        void Restart();
    }
}
