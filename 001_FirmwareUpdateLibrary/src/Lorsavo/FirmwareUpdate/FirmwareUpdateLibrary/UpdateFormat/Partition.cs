/*
 * Partition entry from the YAML; Name is filled in from its dictionary key after deserialization,
 * not from the YAML.
 */
using System.Diagnostics.CodeAnalysis;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat;

[ExcludeFromCodeCoverage]
public class Partition
{
    public string Name { get; set; }
    public uint Number { get; set; }
    public uint Address { get; set; }
    public uint Size { get; set; }
}
