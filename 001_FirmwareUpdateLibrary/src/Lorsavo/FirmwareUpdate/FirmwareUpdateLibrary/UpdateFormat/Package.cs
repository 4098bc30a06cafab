/*
 * Named group of conditions and jobs; the loader checks each job's file, target and partition
 * references.
 */
using System.Diagnostics.CodeAnalysis;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat;

[ExcludeFromCodeCoverage]
public class Package
{
    public string Name { get; set; }
    public Condition[] Conditions { get; set; }
    public Job[] Jobs { get; set; }
}
