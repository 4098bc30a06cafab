namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Operating state of the IO-Link master.
    /// </summary>
    public enum IoLinkMasterState
    {
        Offline,
        Online,
        Error,
        // The names the connectivity add-on's item selector gives the same states.
        None = Offline,
        Initialized = Online,
        Failed = Error
    }
}
