/*
 * WPF value converter that indents a TreeViewItem by its nesting depth. The left margin is Length
 * times the depth from GetDepth, and any value that is not a TreeViewItem gets a zero margin.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Ralrarex.Visuals.UserControls.TreeListView.Extensions;

namespace Ralrarex.Visuals.UserControls.TreeListView.Converter;

public class TreeViewMarginConverter : IValueConverter
{
    public double Length { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var item = value as TreeViewItem;
        if (item == null)
        {
            return new Thickness(0);
        }

        // With Length 19, an item two levels deep gets Thickness(38, 0, 0, 0), and a top-level
        // item gets 0.
        var depth = item.GetDepth();
        return new Thickness(Length * depth, 0, 0, 0);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Returning UnsetValue makes the conversion one-way; a margin is never mapped back to an
        // item.
        return DependencyProperty.UnsetValue;
    }
}
