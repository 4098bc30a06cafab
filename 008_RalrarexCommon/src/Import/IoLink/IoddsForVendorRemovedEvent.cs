namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// Published by the IODD manager when it has removed every installed IODD of a vendor.
    /// </summary>
    public class IoddsForVendorRemovedEvent
    {
        public IoddsForVendorRemovedEvent(int vendorId)
        {
            VendorId = vendorId;
        }

        public int VendorId { get; }
    }
}
