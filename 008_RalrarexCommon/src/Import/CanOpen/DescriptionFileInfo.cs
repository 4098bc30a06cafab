/*
 * Holds the values of the file info section. Every setter goes through the Freezable base's Set.
 * DescriptionFileInfoParser fills a new instance, and EdsManager freezes it once the description
 * is imported. Clone gives an unfrozen copy, which DcfFactory takes when it builds a configuration
 * from a stored description, so the stored one is left as it was.
 */
using System;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// The file info section of a description file.
/// </summary>
public class DescriptionFileInfo : Freezable, IDescriptionFileInfo
{
    private string _fileName;
    /// <summary>
    /// Version and revision are bytes: the parser casts the unsigned number it reads, so in an
    /// unchecked context 257 would become 1.
    /// </summary>
    private byte _fileVersion;
    private byte _fileRevision;
    private string _edsVersion;
    private string _description;
    private DateTime _creationTimeStamp;
    private string _createdBy;
    private DateTime _modificationTimeStamp;
    private string _modifiedBy;
    private string _lastEds;

    public string FileName { get => _fileName; set => Set(ref _fileName, value); }
    public byte FileVersion { get => _fileVersion; set => Set(ref _fileVersion, value); }
    public byte FileRevision { get => _fileRevision; set => Set(ref _fileRevision, value); }
    public string EdsVersion { get => _edsVersion; set => Set(ref _edsVersion, value); }
    public string Description { get => _description; set => Set(ref _description, value); }
    public DateTime CreationTimeStamp { get => _creationTimeStamp; set => Set(ref _creationTimeStamp, value); }
    public string CreatedBy { get => _createdBy; set => Set(ref _createdBy, value); }
    public DateTime ModificationTimeStamp { get => _modificationTimeStamp; set => Set(ref _modificationTimeStamp, value); }
    public string ModifiedBy { get => _modifiedBy; set => Set(ref _modifiedBy, value); }
    public string LastEds { get => _lastEds; set => Set(ref _lastEds, value); }

    /// <summary>
    /// An unfrozen copy.
    /// </summary>
    public DescriptionFileInfo Clone() => CloneUnfrozen<DescriptionFileInfo>();
}
