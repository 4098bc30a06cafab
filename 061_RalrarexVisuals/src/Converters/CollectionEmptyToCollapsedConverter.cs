/*
 * Maps a bound list or count to Visibility so an element hides when there is nothing in it. An
 * IList with no items or the integer 0 gives Collapsed. Anything else gives Visible, including
 * null, negative counts and collections that are not an IList.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Ralrarex.Visuals.Converters
{
  [ValueConversion(typeof(IEnumerable), typeof(Visibility))]
  public class CollectionEmptyToCollapsedConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value is IList valueList && valueList.Count == 0)
        return Visibility.Collapsed;

      if (value is int count)
      {
        if (count == 0)
          return Visibility.Collapsed;
      }

      return Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
