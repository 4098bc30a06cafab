namespace Ralrarex.Common.MetaData
{
    /// <summary>
    /// Metadata entry of any value type; <see cref="IMetaData{T}"/> carries the value.
    /// </summary>
    public interface IMetaData
    {
    }
}
