namespace Ralrarex.Common.Import.IoLink.DataItem
{
    public enum AccessRights
    {
        /// <summary>
        /// Unknown is zero; the rest start at 1 and run RO, WO, RW in that order.
        /// </summary>
        Unknown=0,
        /// <summary>
        /// Read-only
        /// </summary>
        RO =1,
        /// <summary>
        /// Write-only
        /// </summary>
        WO,
        /// <summary>
        /// Read-write
        /// </summary>
        RW,
    }
}
