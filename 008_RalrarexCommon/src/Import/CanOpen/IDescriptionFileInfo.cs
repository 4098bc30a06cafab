/*
 * Freezable model of a description file's FileInfo section. Date and time keys are held as single
 * DateTime values, and file version and revision each fit in a byte.
 */
using System;

namespace Ralrarex.Common.Import.CanOpen;

public interface IDescriptionFileInfo : IFreezable
{
    string FileName { get; set; }
    byte FileVersion { get; set; }
    byte FileRevision { get; set; }
    string EdsVersion { get; set; }
    string Description { get; set; }
    DateTime CreationTimeStamp { get; set; }
    string CreatedBy { get; set; }
    DateTime ModificationTimeStamp { get; set; }
    string ModifiedBy { get; set; }
    string LastEds { get; set; }
}
