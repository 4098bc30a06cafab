/*
 * Maps a J1939 device identity to the DBC file that describes it.
 */
using Ralrarex.Common.J1939.Device;
using System.IO;

namespace Ralrarex.Common.J1939.Import.Dbc;

public interface IDbcFilesProvider
{
    FileInfo GetDbcFile(J1939DeviceIdentity deviceIdentity);
}
