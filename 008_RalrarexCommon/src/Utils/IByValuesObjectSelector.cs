/*
 * Picks an object of type T from any number of double values.
 */
namespace Ralrarex.Common.Utils
{
    public interface IByValuesObjectSelector<T>
    {
        T GetObject(params double[] values);
    }
}
