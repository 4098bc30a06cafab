namespace Ralrarex.Common.Import.IoLink.DataItem
{
    /// <summary>
    /// Addresses one field inside a record by subindex and bit offset.
    /// </summary>
    public interface IRecordItemInfo
    {
        /// <summary>
        /// Subindex of the requested data
        /// </summary>
        byte SubIndex { get; }
        /// <summary>
        /// Position of the requested data inside the RecordT
        /// </summary>
        ushort BitOffset { get; }
        /// <summary>
        /// Indicates if the parameter (subindex) modifies other parameters.
        /// </summary>
        bool ModifiesOtherVariables { get; }
    }
}
