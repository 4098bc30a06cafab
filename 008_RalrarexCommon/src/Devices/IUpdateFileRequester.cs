/*
 * Provides an update file as a FileInfo, or null when none is returned.
 */
using System.IO;

namespace Ralrarex.Common.Devices
{
    public interface IUpdateFileRequester
    {
        FileInfo? RequestFile();
    }
}
