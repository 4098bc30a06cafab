/*
 * Keeps imported EDS descriptions by vendor and device id: it imports from a file, looks them up,
 * and removes them per device or per vendor.
 */
using System.Collections.Generic;
using System.IO;

namespace Ralrarex.Common.Import.CanOpen;

public interface IEdsManager
{
    IEnumerable<IDeviceDescription> GetEds( uint vendorId, uint deviceId );
    bool TryImportEdsFile( FileInfo file, out IDeviceDescription eds );
    void RemoveAllEdsOfVendor( uint vendorId );
    void RemoveEds( uint vendorId, uint deviceId );
}
