using System;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Flags may be combined, so both bits set gives 3.
/// </summary>
[Flags]
public enum ObjFlags
{
    /// <summary>
    /// Bit 0: This flag identifies whether object may be written during the
    /// executing of the CMDDownload Device function (in download phase).
    /// </summary>
    RefuseWriteOnDownload = 0b_0000_0001,
    /// <summary>
    /// Bit 1: This flag identifies whether a writable object may be relevant
    /// for the device configuration.
    /// </summary>
    RefuseReadOnScan = 0b_0000_0010
}
