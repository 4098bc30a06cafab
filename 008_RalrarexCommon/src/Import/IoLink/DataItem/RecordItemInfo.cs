namespace Ralrarex.Common.Import.IoLink.DataItem
{
    /// <summary>
    /// Subindex and bit offset of an item inside a record or array.
    /// </summary>
    public class RecordItemInfo : IRecordItemInfo
    {
        public RecordItemInfo(byte subIndex, ushort bitOffset, bool modifiesOtherVariables)
        {
            SubIndex = subIndex;
            BitOffset = bitOffset;
            ModifiesOtherVariables = modifiesOtherVariables;
        }

        public byte SubIndex { get; }
        public ushort BitOffset { get; }
        public bool ModifiesOtherVariables { get; set; }
    }
}
