/*
 * Container metadata deserialized from YAML: encryption parameters and a map of Base64 signatures,
 * which ContainerReader reads by name.
 */
using System.Diagnostics.CodeAnalysis;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat.Container;

[ExcludeFromCodeCoverage]
internal class ContainerMeta
{
    public Encryption Encryption { get; set; }
    public Dictionary<String, String> Signatures { get; set; }
}
