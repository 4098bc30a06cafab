namespace Ralrarex.Plugins.IoLinkMasters.Comtrol
{
    /// <summary>
    /// One port's process data in as the master reports it, with the state of the device on it.
    /// </summary>
    public class ProcessData
    {
        public DeviceState State { get; set; }

        public bool IsPdiValid { get; set; }

        public byte[] Pdi { get; set; }
    }

    /// <summary>
    /// State of the device on a port as the master reports it.
    /// </summary>
    public enum DeviceState
    {
        NoDevice,
        Operational,
        Error
    }
}
