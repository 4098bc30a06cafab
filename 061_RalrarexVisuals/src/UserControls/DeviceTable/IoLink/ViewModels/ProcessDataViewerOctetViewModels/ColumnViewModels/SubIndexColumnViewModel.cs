/*
 * Represents one named variable spanning part of an octet row, tracking hover and selection and
 * deriving one HighlightMode from them. Setting IsHovered or IsSelected raises HoverStateChanged
 * or SelectionStateChanged so listeners can react. The silent update methods set the same state
 * without raising those events. Property-change notification and the highlight update still happen
 * either way.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Caliburn.Micro;
using System;
using System.Windows.Media;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels.ColumnViewModels;

public class SubIndexColumnViewModel : PropertyChangedBase
{
    private HighlightMode _highlightMode;
    private bool _isHovered;
    private bool _isSelected;
    /// <summary>
    /// True only while UpdateSelectionSilent or UpdateHoverSilent is running.
    /// </summary>
    private bool _silentUpdate;

    public SubIndexColumnViewModel(string id, string title, Brush subIndexColor, int columnIndex, int columnSpan)
    {
        Id = id;
        Title = title;
        SubIndexColor = subIndexColor;
        ColumnIndex = columnIndex;
        ColumnSpan = columnSpan;
    }

    public event EventHandler<ValueChangedEventArgs<bool>> HoverStateChanged;
    public event EventHandler<ValueChangedEventArgs<bool>> SelectionStateChanged;

    public bool IsHovered
    {
        get => _isHovered;
        set
        {
            // The event fires even when the value did not change, because Set's result is not
            // checked.
            Set(ref _isHovered, value);
            if (_silentUpdate == false)
            {
                HoverStateChanged?.Invoke(this, new ValueChangedEventArgs<bool>(_isHovered));
            }

            // Recomputed after every hover change, silent or not, so HighlightMode always reflects
            // both flags.
            HandleHighlightColor();
        }
    }

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            // Same pattern as IsHovered: the event is raised unless silent, and the highlight is
            // then recomputed.
            Set(ref _isSelected, value);
            if (_silentUpdate == false)
            {
                SelectionStateChanged?.Invoke(this, new ValueChangedEventArgs<bool>(_isSelected));
            }

            HandleHighlightColor();
        }
    }

    public HighlightMode HighlightMode
    {
        get => _highlightMode;
        set => Set(ref _highlightMode, value);
    }

    public string Id { get; }

    public string Title { get; }

    public Brush SubIndexColor { get; }

    public int ColumnIndex { get; }

    public int ColumnSpan { get; }

    /// <summary>
    /// Sets IsSelected with SelectionStateChanged suppressed; the flag is cleared again right after
    /// the assignment.
    /// </summary>
    public void UpdateSelectionSilent(bool isSelected)
    {
        _silentUpdate = true;
        IsSelected = isSelected;
        _silentUpdate = false;
    }

    public void UpdateHoverSilent(bool isHovered)
    {
        _silentUpdate = true;
        IsHovered = isHovered;
        _silentUpdate = false;
    }

    /// <summary>
    /// Unlike UpdateSelectionSilent, this raises SelectionStateChanged.
    /// </summary>
    public void Select()
    {
        IsSelected = true;
    }

    private void HandleHighlightColor()
    {
        // Selection outranks hover. A hovered and selected column stays Selected, and it becomes
        // Hovered once deselected while still hovered.
        if (IsSelected)
        {
            HighlightMode = HighlightMode.Selected;
        }
        else if (IsHovered)
        {
            HighlightMode = HighlightMode.Hovered;
        }
        else
        {
            HighlightMode = HighlightMode.None;
        }
    }
}
