/*
 * Holds the column definitions and a list of row collections for a grid, and GridView builds
 * controls from them. The row collection list is changed and copied under a lock on itself.
 * Readers take a snapshot through GetReadableRows. After changing rows, callers invoke
 * RaiseGridUpdated, and the subscribed view rebuilds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels;

public class GridViewModelViewModel : PropertyChangedBase
{
    private readonly List<GridViewRowCollectionViewModel> _rowCollections = new();
    private List<GridViewColumnViewModel> _columns = new();

    /// <summary>
    /// A public delegate field rather than an event, so any holder can also assign or invoke it
    /// directly.
    /// </summary>
    public EventHandler GridUpdated;

    public List<GridViewColumnViewModel> Columns
    {
        get => _columns;
        set
        {
            _columns = value;
            NotifyOfPropertyChange(() => Columns);
        }
    }

    public List<GridViewRowCollectionViewModel> GetReadableRows()
    {
        List<GridViewRowCollectionViewModel> result;
        lock (_rowCollections)
        {
            // The copy is taken inside the lock so that callers can enumerate it while other
            // threads add or clear rows.
            result = _rowCollections.ShallowCopy();
        }

        return result;
    }

    public void ClearRows()
    {
        lock (_rowCollections)
        {
            _rowCollections.Clear();
        }
    }

    public GridViewRowCollectionViewModel AddRowCollection(GridViewRowCollectionViewModel rows)
    {
        lock (_rowCollections)
        {
            _rowCollections.Add(rows);
        }

        // Returns the same instance it was given, so callers can add rows to it right after
        // registering it.
        return rows;
    }

    public void RaiseGridUpdated()
    {
        GridUpdated?.Invoke(this, null);
    }

    public bool HasValidCells()
    {
        if (!GetReadableRows().Any())
        {
            return false;
        }

        // Only the first row collection is checked; this returns false if that one is empty even
        // when later ones have rows.
        return _rowCollections[0].Rows.Any();
    }
}

public class GridViewRowCollectionViewModel : PropertyChangedBase
{
    private object _header;
    private ObservableCollection<GridViewRowViewModel> _rows = new();
    
    public GridViewRowCollectionViewModel(object header)
    {
        Header = header;
    }

    public object Header
    {
        get => _header;
        set
        {
            _header = value;
            NotifyOfPropertyChange(() => Header);
        }
    }

    /// <summary>
    /// When set, GridView places a blank separator 16 units high directly after this collection's
    /// container.
    /// </summary>
    public bool HasSeparator { get; set; }

    public ObservableCollection<GridViewRowViewModel> Rows
    {
        get => _rows;
        set
        {
            _rows = value;
            NotifyOfPropertyChange(() => Rows);
        }
    }
}

public class GridViewRowViewModel : PropertyChangedBase
{
    private ObservableCollection<GridViewCellViewModel> _cells = new();
    
    public GridViewRowViewModel()
    {
    }

    public ObservableCollection<GridViewCellViewModel> Cells
    {
        get => _cells;
        private set
        {
            _cells = value;
            NotifyOfPropertyChange(() => Cells);
        }
    } 

    /// <summary>
    /// The order of added cells is significant: the template selector matches each cell to a column
    /// by its position.
    /// </summary>
    public void AddCell(GridViewCellViewModel cell)
    {
        Cells.Add(cell);
    }
}
