/*
 * Multi-binding converter that returns one field of a data-viewer entry, chosen by a status name
 * in the second value, as text. Mismatched or short input gives an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels;

namespace Ralrarex.Visuals.Converters.Testing
{
    public class ParameterMultiValueItemStatusConverter : ItemStatusConverterBase, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object? parameter, CultureInfo culture)
        {
            if (values.Length >= 2)
            {
                if (values[0] is DataViewerEntryViewModel entryViewModel
                    && values[1] is string itemStatus)
                {
                    // Matching is case-insensitive via ToUpper in the current culture. Unknown
                    // names such as "Unit" are returned unchanged, so the caller sees the name
                    // itself rather than a value.
                    return itemStatus.ToUpper() switch
                    {
                        "SUBINDEX" => entryViewModel.SubIndex.ToString(),
                        "NAME" => entryViewModel.Name,
                        "BIT OFFSET" => entryViewModel.BitOffset.ToString(),
                        "DATA TYPE" => entryViewModel.DataType,
                        "DESCRIPTION" => entryViewModel.Description,
                        _ => itemStatus
                    };
                }
            }

            return String.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object? parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
