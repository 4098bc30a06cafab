namespace Ralrarex.Common.Import.IoLink.DataItem;

public enum Category
{
    /// <summary>
    /// Unknown is first, so an unset category reads as Unknown.
    /// </summary>
    Unknown,
    /// <summary>
    /// IODD constants (No access)
    /// </summary>
    IoddConstant,
    Variable,
    PdIn,
    PdOut,
}
