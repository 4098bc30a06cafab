namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo
{
    /// <summary>
    /// How the port's process data in is taken from the master, the port configuration the program
    /// offers for this plugin's port: read each cycle, or streamed by the master once subscribed.
    /// </summary>
    public enum ProcessDataMode
    {
        Polling,
        Streaming
    }
}
