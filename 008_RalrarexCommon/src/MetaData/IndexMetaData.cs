namespace Ralrarex.Common.MetaData
{
    /// <summary>
    /// The index under which a data item is addressed on its device.
    /// </summary>
    public class IndexMetaData : IMetaData<int>
    {
        public IndexMetaData(int index)
        {
            Value = index;
        }

        public int Value { get; }
    }
}
