/*
 * Chooses the cell template for a device table column from the column's type. Anything that is not
 * a Column, and any simple column, gets SimpleTemplate, and custom columns get CustomTemplate.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Views;

public class ColumnTemplateSelector : DataTemplateSelector
{
    public DataTemplateDictionary TemplatesByKey { get; set; }

    public DataTemplate CustomTemplate { get; set; }

    public DataTemplate SimpleTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        if (item is not Column column)
        {
            return SimpleTemplate;
        }

        switch (column.Type)
        {
            case Column.ColumnType.Simple:
                return SimpleTemplate;
            case Column.ColumnType.Templated:
                // Templated columns look up their key in TemplatesByKey and fall back to
                // SimpleTemplate when there is no dictionary or no entry; a column type with no
                // case here throws.
                if (TemplatesByKey != null && TemplatesByKey.TryGetValue(column.Key, out var templateHolder))
                {
                    return templateHolder.DataTemplate;
                }

                return SimpleTemplate;
            case Column.ColumnType.Custom:
                return CustomTemplate;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }
}
