using System;
using System.Collections.Generic;
using System.IO;

namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// Header of one device description file: where it lies, its schema version, release and the
/// identity of the device it describes, with texts already resolved from the primary language.
/// </summary>
public class IoddInfo : IHaveIoddRevisionInfo
{
    /// <summary>
    /// Path of the XML file, or of the entry inside the package when ZipPath is set.
    /// </summary>
    public string FilePath { get; set; }

    /// <summary>
    /// Path of the package the file was read from; null for a plain XML file.
    /// </summary>
    public string ZipPath { get; set; }

    public IoddFileType Type { get; set; }
    public IoddVersion Version { get; set; }
    public string DocumentVersion { get; set; }
    public DateTime ReleaseDate { get; set; }
    public string PhysicalFileName => Path.GetFileName(FilePath);

    public int VendorId { get; set; }
    public int DeviceId { get; set; }
    public string VendorName { get; set; }
    public string VendorText { get; set; }
    public string VendorUrl { get; set; }
    public string VendorLogo { get; set; }
    public string DeviceName { get; set; }
    public string DeviceFamily { get; set; }
    public List<DeviceVariant> DeviceVariants { get; } = new();
}
