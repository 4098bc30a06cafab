/*
 * Target entry from the YAML, with partitions keyed by name; the loader copies each key into Name.
 */
using System.Diagnostics.CodeAnalysis;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat;

[ExcludeFromCodeCoverage]
public class Target
{
    public string Name { get; set; }
    public Attributes Attributes { get; set; }
    public Dictionary<string,Partition> Partitions { get; set; }
}
