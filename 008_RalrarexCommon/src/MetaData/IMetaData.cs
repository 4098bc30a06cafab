/*
 * Typed metadata that adds a covariant Value of type T to IMetaData.
 */
namespace Ralrarex.Common.MetaData
{
    public interface IMetaData<out T> : IMetaData
    {
        T Value { get; }
    }
}
