/*
 * Two-way converter contract: Convert maps T1 to T2, ConvertBack maps T2 to T1.
 */
namespace Ralrarex.Common.Utils.Conversion
{
    public interface IValueTypeConverter<T1, T2>
    {
        T2 Convert(T1 value);
        T1 ConvertBack(T2 value);
    }
}
