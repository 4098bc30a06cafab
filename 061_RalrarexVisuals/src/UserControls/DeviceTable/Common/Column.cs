/*
 * Describes a device table column as one of three kinds and builds it through static factory
 * methods, each of which sets only the members its kind uses. The extension methods then change
 * the width settings on the same instance and return it, so calls can be chained.
 */
using System;
using System.Windows.Data;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common;

public class Column
{
    public enum ColumnType
    {
        Simple,
        Templated,
        Custom
    }

    /// <summary>
    /// Private, so a column can only be made by the factory methods, which fix its kind.
    /// </summary>
    private Column(ColumnType type)
    {
        Type = type;
    }

    /// <summary>
    /// Kept as a string and defaults to "0" until WithWidth replaces it.
    /// </summary>
    public string Width { get; set; } = "0";

    public ColumnType Type { get; }

    public string Header { get; private init; }

    public string FieldName { get; private init; }

    public string Key { get; private init; }

    public IValueConverter ValueConverter { get; private init; }

    public IValueConverter ToolTipConverter { get; private init; }

    public double MinWidth { get; set; }

    public static Column CreateSimple(string header, string fieldName)
    {
        return new Column(ColumnType.Simple)
        {
            Header = header,
            FieldName = fieldName
        };
    }

    public static Column CreateTemplated(string key)
    {
        return new Column(ColumnType.Templated)
        {
            Key = key
        };
    }

    /// <summary>
    /// The tooltip converter is optional and stays null when left out.
    /// </summary>
    public static Column CreateCustom(
        string header,
        IValueConverter viewModelToValueConverter,
        IValueConverter viewModelToToolTipConverter = null)
    {
        return new Column(ColumnType.Custom)
        {
            Header = header,
            ValueConverter = viewModelToValueConverter,
            ToolTipConverter = viewModelToToolTipConverter
        };
    }
}

public static class ColumnExtensions
{
    public static Column WithMinWidth(this Column column, int minWidth)
    {
        column.MinWidth = minWidth;
        return column;
    }

    public static Column WithWidth(this Column column, string width)
    {
        column.Width = width;
        return column;
    }
}
