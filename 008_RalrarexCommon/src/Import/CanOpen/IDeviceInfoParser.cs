/*
 * Builds an IDeviceInfo from DeviceInfo key-value pairs and serializes one back to text.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Import.CanOpen;

public interface IDeviceInfoParser
{
    IDeviceInfo Parse( IEnumerable<KeyValuePair<string, string>> properties );

    string Serialize( IDeviceInfo deviceInfo );
}
