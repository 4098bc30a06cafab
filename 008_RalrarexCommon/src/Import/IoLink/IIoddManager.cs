namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// The installed IODDs; a sensor takes the one of its vendor and device id.
    /// </summary>
    public interface IIoddManager
    {
        /// <summary>
        /// Null when no IODD of the device is installed.
        /// </summary>
        Iodd FindIodd(int vendorId, int deviceId);
    }
}
