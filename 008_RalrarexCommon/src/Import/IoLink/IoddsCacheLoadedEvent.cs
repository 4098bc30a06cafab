namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// Published by the IODD manager when it has read the index of the installed IODDs.
    /// </summary>
    public class IoddsCacheLoadedEvent
    {
    }
}
