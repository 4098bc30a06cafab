/*
 * Holds several display handlers keyed by DisplayFormat and forwards formatting and parsing to the
 * selected one. The constructor builds the lookup and selects the first entry the dictionary
 * enumerates. SetSelectedFormat switches the handler and raises SelectedFormatChanged. While no
 * handler is selected, formatting returns null and parsing returns default(T).
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ralrarex.Common.MetaData;

#nullable enable

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

using DisplayFormat = Ralrarex.Common.MetaData.DisplayFormat;

public class MultiDisplayFormatHandler<T> : IMultiDisplayFormatHandler<T>
{
    private readonly IReadOnlyDictionary<DisplayFormat, IDisplayFormatHandler<T>> _displayFormatHandlers;
    private IDisplayFormatHandler<T>? _selectedFormatHandler;

    public MultiDisplayFormatHandler(IEnumerable<(DisplayFormat, IDisplayFormatHandler<T>)> displayFormatHandlers)
    {
        // ToDictionary throws if two entries share the same DisplayFormat.
        _displayFormatHandlers = displayFormatHandlers.ToDictionary(x => x.Item1, x => x.Item2);
        AvailableFormats = _displayFormatHandlers.Keys.ToArray();

        // With an empty input, this gives a default key and a null handler.
        var kvp = _displayFormatHandlers.FirstOrDefault();
        SelectedFormat = kvp.Key;
        _selectedFormatHandler = kvp.Value;
    }

    public event EventHandler? SelectedFormatChanged;

    public DisplayFormat SelectedFormat { get; private set; }

    public DisplayFormat[] AvailableFormats { get; }

    /// <summary>
    /// The type comes from the selected format itself, so it is still reported when no handler
    /// matches.
    /// </summary>
    public DisplayFormatType DisplayFormatType => SelectedFormat.Type;

    public void SetSelectedFormat(DisplayFormat displayFormat)
    {
        // A format with no registered handler leaves the handler null, but the format is still
        // recorded and the event is still raised.
        _selectedFormatHandler = _displayFormatHandlers.GetValueOrDefault(displayFormat);
        SelectedFormat = displayFormat;
        SelectedFormatChanged?.Invoke(this, EventArgs.Empty);
    }

    public string? FormatForDisplay(T value, int? maxLength = null)
    {
        return _selectedFormatHandler?.FormatForDisplay(value, maxLength);
    }

    public T? ParseFromDisplay(string? value)
    {
        return _selectedFormatHandler != null ? _selectedFormatHandler.ParseFromDisplay(value) : default;
    }
}
