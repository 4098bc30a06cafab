/*
 * Links a file key to a target key and a partition key; the loader checks all three exist.
 */
using System.Diagnostics.CodeAnalysis;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat;

[ExcludeFromCodeCoverage]
public class Job
{
    public string Target { get; set; }
    public string Partition { get; set; }
    public string File { get; set; }
}
