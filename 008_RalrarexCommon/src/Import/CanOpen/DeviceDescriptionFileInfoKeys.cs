/*
 * Section and key names of the FileInfo section in an EDS or DCF file, matching the members of
 * IDescriptionFileInfo.
 */
namespace Ralrarex.Common.Import.CanOpen;

public static class DeviceDescriptionFileInfoKeys
{
    public const string SectionName = "FileInfo";
    public const string FileName = "FileName";
    public const string FileVersion = "FileVersion";
    public const string FileRevision = "FileRevision";
    public const string EdsVersion = "EdsVersion";
    public const string Description = "Description";
    /// <summary>
    /// Dates and times are separate keys here, while IDescriptionFileInfo holds each pair as one
    /// DateTime timestamp.
    /// </summary>
    public const string CreationDate = "CreationDate";
    public const string CreationTime = "CreationTime";
    public const string CreatedBy = "CreatedBy";
    public const string ModificationDate = "ModificationDate";
    public const string ModificationTime = "ModificationTime";
    public const string ModifiedBy = "ModifiedBy";
    public const string LastEds = "LastEDS";
}
