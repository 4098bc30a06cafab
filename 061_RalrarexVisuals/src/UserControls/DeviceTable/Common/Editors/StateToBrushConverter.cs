/*
 * Maps an item's ItemState to the brush that colours it in the WPF UI, in one direction only. Each
 * state uses the brush set in its property when one is given, otherwise a built-in default. Null
 * or non-ItemState input shows DeepPink.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public class StateToBrushConverter : IValueConverter
{
    public Brush? Empty { get; set; }

    public Brush? DefaultValue { get; set; }

    public Brush? SyncWithDevice { get; set; }

    public Brush? LocallyChanged { get; set; }

    public Brush? LoadedFromFile { get; set; }

    public Brush? Error { get; set; }

    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value == null)
        {
            return Brushes.DeepPink;
        }

        if (value is ItemState)
        {
            // Example: LocallyChanged with no brush set returns Brushes.Yellow. An enum value
            // outside the six listed cases throws.
            switch ((ItemState)value!)
            {
                case ItemState.Empty:
                    return Empty ?? Brushes.DarkGray;
                case ItemState.DefaultValue:
                    return DefaultValue ?? Brushes.Blue;
                case ItemState.SyncWithDevice:
                    return SyncWithDevice ?? Brushes.Green;
                case ItemState.LocallyChanged:
                    return LocallyChanged ?? Brushes.Yellow;
                case ItemState.LoadedFromFile:
                    return LoadedFromFile ?? Brushes.DeepSkyBlue;
                case ItemState.Error:
                    return Error ?? Brushes.Red;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        return Brushes.DeepPink;

    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Converting a brush back to a state is not supported and throws.
        throw new NotImplementedException();
    }
}
