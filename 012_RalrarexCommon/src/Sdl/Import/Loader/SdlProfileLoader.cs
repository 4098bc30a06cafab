using System.IO;
using System.Xml.Serialization;
using Ralrarex.Common.Import.Sdl.Loader.V1;

namespace Ralrarex.Common.Sdl.Import.Loader;

/// <summary>
/// Reads an SDL profile file (the XML of the schema classes in Import.Sdl.Loader.V1).
/// </summary>
public class SdlProfileLoader
{
    private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(sdl_core));

    public sdl_core Load(FileInfo file)
    {
        using var stream = file.OpenRead();
        return (sdl_core)Serializer.Deserialize(stream);
    }
}
