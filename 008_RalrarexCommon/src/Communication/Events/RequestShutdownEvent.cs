namespace Ralrarex.Common.Communication.Events
{
    /// <summary>
    /// Asks the program to close; with Restart set it starts again after closing.
    /// </summary>
    public class RequestShutdownEvent
    {
        public bool Restart { get; set; }
    }
}
