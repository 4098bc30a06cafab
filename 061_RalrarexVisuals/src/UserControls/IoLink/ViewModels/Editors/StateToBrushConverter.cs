/*
 * Maps an `ItemState` to a brush so bindings can colour an editor by its state. Each state has a
 * settable brush property and a fixed fallback colour used while that property is null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class StateToBrushConverter : IValueConverter
    {
        public Brush Empty { get; set; }
        public Brush DefaultValue { get; set; }
        public Brush SyncWithDevice { get; set; }
        public Brush LocallyChanged { get; set; }
        public Brush LoadedFromFile { get; set; }
        public Brush Error { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, and any value that is not an `ItemState`, gets `DeepPink`.
            if (value == null)
            {
                return Brushes.DeepPink;
            }

            if (value is ItemState state)
            {
                switch (state)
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
                        // An `ItemState` value outside the six listed cases throws rather than
                        // falling back.
                        throw new ArgumentOutOfRangeException();
                }
            }

            return Brushes.DeepPink;
        }

        /// <summary>
        /// Only one-way bindings can use this converter, since converting back always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
