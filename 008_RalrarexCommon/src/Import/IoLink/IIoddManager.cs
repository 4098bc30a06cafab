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

        /// <summary>
        /// The installed IODD of the vendor that names the product (article number) among its
        /// device variants; null when none does.
        /// </summary>
        Iodd FindIoddByProductId(int vendorId, string productId);
    }
}
