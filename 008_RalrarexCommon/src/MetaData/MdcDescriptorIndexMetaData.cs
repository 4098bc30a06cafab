namespace Ralrarex.Common.MetaData
{
    /// <summary>
    /// The index of the measurement data channel descriptor that describes a signal (its range,
    /// scale and unit).
    /// </summary>
    public class MdcDescriptorIndexMetaData : IMetaData<int>
    {
        public MdcDescriptorIndexMetaData(int mdcDescriptorIndex)
        {
            MdcDescriptorIndex = mdcDescriptorIndex;
        }

        public int MdcDescriptorIndex { get; }

        public int Value => MdcDescriptorIndex;
    }
}
