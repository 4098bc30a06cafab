using System.Linq;

namespace Ralrarex.Common.MetaData
{
    /// <summary>
    /// Typed access to an object's metadata: the value of the first entry of a metadata type.
    /// </summary>
    public static class MetaDataEx
    {
        public static bool HasMetaData<TMetaData>(this IHaveMetaData owner) where TMetaData : IMetaData
        {
            return owner?.MetaData?.OfType<TMetaData>().Any() == true;
        }

        /// <summary>
        /// The value of the first entry of the type, or the default when there is none.
        /// </summary>
        public static TValue GetMetaDataValue<TMetaData, TValue>(this IHaveMetaData owner) where TMetaData : IMetaData<TValue>
        {
            var metaData = owner?.MetaData == null ? default : owner.MetaData.OfType<TMetaData>().FirstOrDefault();
            return metaData == null ? default : metaData.Value;
        }
    }
}
