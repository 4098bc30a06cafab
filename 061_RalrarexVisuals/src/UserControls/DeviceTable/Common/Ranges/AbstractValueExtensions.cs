using System;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges
{
  public static class AbstractValueExtensions
  {
    /// <summary>
    /// The maximum number of characters for a range value's display text.
    /// </summary>
    public const int RangeValueDisplayMaxLength = 15;

    /// <summary>
    /// Gets the display text of a <see cref="IAbstractValue"/>.
    /// </summary>
    /// <param name="displayFormatHandler">The display format to apply to the range value.</param>
    /// <returns>The display text.</returns>
    public static string GetDisplayText(this IAbstractValue abstractValue, IDisplayFormatHandler displayFormatHandler) =>
      abstractValue switch
      {
        ISingleValue singleValue => singleValue.GetDisplayText(displayFormatHandler),
        ValueRange valueRange => valueRange.GetNameDisplayText(displayFormatHandler),
        _ => throw new ArgumentException()
      };

    /// <summary>
    /// Gets the value of a <see cref="IAbstractValue"/> as a comparable value.
    /// </summary>
    /// <returns>The comparable value.</returns>
    public static IComparable GetSortableValue(this IAbstractValue abstractValue)
    {
      // Single values that cannot be converted to double sort as 0, while ranges are converted
      // directly and may throw.
      return abstractValue switch
      {
        ISingleValue singleValue => singleValue.GetSortableValue().TryConvert<double>(out var result) ? result : default,
        ValueRange valueRange => Convert.ToDouble(valueRange.GetSortableValue()),
        _ => throw new InvalidOperationException()
      };
    }
  }
}
