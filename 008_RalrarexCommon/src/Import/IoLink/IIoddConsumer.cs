/*
 * A user of an IODD for a vendor and device id, which takes a new one through SetIodd.
 */
namespace Ralrarex.Common.Import.IoLink;

public interface IIoddConsumer
{
    int VendorId { get; }
    int DeviceId { get; }
    string CurrentIodd { get; }
    void SetIodd( Iodd iodd );
}
