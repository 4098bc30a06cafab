/*
 * Reads a description file from a path and writes one back to a path.
 */
namespace Ralrarex.Common.Import.CanOpen;

public interface IDeviceDescriptionParser
{
    void Serialize( IDeviceDescription deviceDescription, string path );

    IDeviceDescription Parse( string path );
}
