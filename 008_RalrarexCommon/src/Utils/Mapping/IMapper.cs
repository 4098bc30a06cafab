/*
 * Maps one item to a result holding its scored candidates.
 */
namespace Ralrarex.Common.Utils.Mapping
{
    public interface IMapper<T>
    {
        IMappingResult<T> Map(T originalItem);
    }
}
