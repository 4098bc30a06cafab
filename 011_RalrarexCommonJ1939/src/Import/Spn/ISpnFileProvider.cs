/*
 * Maps a J1939 device identity to the SPN file that belongs to it.
 */
using Ralrarex.Common.J1939.Device;
using System.IO;

namespace Ralrarex.Common.J1939.Import.Spn;

public interface ISpnFileProvider
{
    FileInfo GetSpnFile(J1939DeviceIdentity firmwareVersion);
}
