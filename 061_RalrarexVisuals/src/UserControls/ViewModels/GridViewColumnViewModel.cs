/*
 * Describes one grid column for GridView, which copies these values into real DataGrid columns. It
 * holds the header content, a star width and a minimum width, each raising change notifications.
 * An optional header template key is also kept.
 */
using System.Windows.Controls;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels;

public class GridViewColumnViewModel : PropertyChangedBase
{
    private object _content;
    private DataGridLength _width;
    /// <summary>
    /// Columns built without an explicit minimum width default to a minimum of 10.
    /// </summary>
    private double _minWidth = 10;

    public GridViewColumnViewModel(object headerContent, int proportionalWidth)
    {
        _content = headerContent;
        // A star width shares leftover space by ratio; for example, columns built with 2 and 1 get
        // two thirds and one third of it.
        Width = new DataGridLength(proportionalWidth, DataGridLengthUnitType.Star);
    }

    public GridViewColumnViewModel(object headerContent, int proportionalWidth, double minWidth)
        : this(headerContent, proportionalWidth)
    {
        MinWidth = minWidth;
    }

    public GridViewColumnViewModel(object headerContent, int proportionalWidth, double minWidth,
        string headerDataTemplateKey)
        : this(headerContent, proportionalWidth, minWidth)
    {
        // When this key is set, GridView uses it to find the header template and makes this view
        // model the column header.
        HeaderDataTemplateKey = headerDataTemplateKey;
    }

    public string HeaderDataTemplateKey { get; }

    public object Content
    {
        get => _content;
        set
        {
            _content = value;
            NotifyOfPropertyChange(() => Content);
        }
    }

    public DataGridLength Width
    {
        get => _width;
        set
        {
            _width = value;
            NotifyOfPropertyChange(() => Width);
        }
    }

    public double MinWidth
    {
        get => _minWidth;
        set
        {
            _minWidth = value;
            NotifyOfPropertyChange(() => MinWidth);
        }
    }
}
