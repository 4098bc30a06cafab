namespace Ralrarex.Common.MetaData
{
    /// <summary>
    /// Whether an integer item is signed.
    /// </summary>
    public class IntegerTypeMetaData : IMetaData<bool>
    {
        public IntegerTypeMetaData(bool isSigned)
        {
            IsSigned = isSigned;
        }

        public bool IsSigned { get; }

        public bool Value => IsSigned;
    }
}
