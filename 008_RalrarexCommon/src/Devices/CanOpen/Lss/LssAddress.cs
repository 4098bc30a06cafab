namespace Ralrarex.Common.Devices.CanOpen.Lss;

using System.Threading.Tasks;
using Ralrarex.Common.Devices.CanOpen.Variables;

/// <summary>
/// CANopen address of a device within the LSS protocol.
/// This address contains four 32-bit unsigned integers that identify each device in the network uniquely.
/// </summary>
public class LssAddress
{
    /// <summary>
    /// Initializes a new instance of the <see cref="LssAddress"/> class.
    /// </summary>
    /// <param name="vendorId">The node's unique vendor id provided by either CiA or its assigned delegate(s).</param>
    /// <param name="productCode">The node's unique product code as defined by its vendor.</param>
    /// <param name="revisionNumber">The node's revision number as defined by its vendor.</param>
    /// <param name="serialNumber">The node's unique serial number that is assigned during production.</param>
    public LssAddress(uint vendorId, uint productCode, uint revisionNumber, uint serialNumber)
    {
        VendorId = vendorId;
        ProductCode = productCode;
        RevisionNumber = revisionNumber;
        SerialNumber = serialNumber;
    }

    /// <summary>
    /// Gets the node's unique vendor id provided by either CiA or its assigned delegate(s).
    /// </summary>
    public uint VendorId { get; }

    /// <summary>
    /// Gets the node's unique product code as defined by its vendor.
    /// </summary>
    public uint ProductCode { get; }

    /// <summary>
    /// Gets the node's revision number as defined by its vendor.
    /// </summary>
    public uint RevisionNumber { get; }

    /// <summary>
    /// Gets the node's unique serial number that is assigned during production.
    /// </summary>
    public uint SerialNumber { get; }

    /// <inheritdoc/>
    public override string ToString() => $"{nameof(VendorId)}: {VendorId} | {nameof(ProductCode)}: {ProductCode} | {nameof(RevisionNumber)}: {RevisionNumber} | {nameof(SerialNumber)}: {SerialNumber}";

    /// <summary>
    /// Reads the LSS address from hardware using SDO data transfers.
    /// </summary>
    /// <param name="sdoService">The SDO service.</param>
    /// <returns>LSS address.</returns>
    public static async Task<LssAddress> ReadFromDevice(ISdoService sdoService)
    {
        // Sub-indices 1 to 4 of object 0x1018 are read in the order vendor id, product code,
        // revision number, serial number, matching the constructor's parameter order.
        var data = await sdoService.ReadIndexAsync(0x1018, 1);
        // The cast to uint keeps only the low 32 bits if the converter yields a wider value.
        var vendorId = (uint)VariableDataConverter.BytesToUInteger(data);
        data = await sdoService.ReadIndexAsync(0x1018, 2);
        var productCode = (uint)VariableDataConverter.BytesToUInteger(data);
        data = await sdoService.ReadIndexAsync(0x1018, 3);
        var revisionNumber = (uint)VariableDataConverter.BytesToUInteger(data);
        data = await sdoService.ReadIndexAsync(0x1018, 4);
        var serialNumber = (uint)VariableDataConverter.BytesToUInteger(data);
        // The four reads are sequential; if any one fails, the exception propagates and no address
        // is returned.
        return new LssAddress(vendorId, productCode, revisionNumber, serialNumber);
    }
}
