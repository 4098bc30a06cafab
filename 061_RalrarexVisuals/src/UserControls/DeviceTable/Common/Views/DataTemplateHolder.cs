/*
 * Holds one DataTemplate as a TemplatesByKey value read by ColumnTemplateSelector.
 */
using System.Windows;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Views;

public class DataTemplateHolder
{
    public DataTemplate DataTemplate { get; set; }
}
