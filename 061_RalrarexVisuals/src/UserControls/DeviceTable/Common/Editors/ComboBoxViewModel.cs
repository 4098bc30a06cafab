using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

/// <summary>
/// Base of the pick-list editors. The list holds the data item's named single values and then the
/// value ranges of its range, each at a fixed index. Picking a single value sets it; picking a range
/// shows a value of that range to be edited. Typed text is matched against the entries' names
/// first and then parsed.
/// </summary>
public abstract class ComboBoxViewModel : ValueEditorViewModel
{
    protected readonly Dictionary<int, IAbstractValue> _itemsByIndex = new();
    protected readonly Dictionary<IAbstractValue, int> _indicesByItem = new();
    protected readonly DataItemBase _dataItem;
    private int _selectedIndex = -1;

    protected ComboBoxViewModel(ISensorVariable variable, IDisplayFormatHandler displayFormatHandler = null)
        : base(variable, displayFormatHandler)
    {
        _dataItem = variable.Item;

        IEnumerable<IAbstractValue> entries = _singleValues.Cast<IAbstractValue>()
            .Concat(_dataItem?.Range?.Ranges.OfType<ValueRange>() ?? Enumerable.Empty<ValueRange>());
        foreach (var entry in entries)
        {
            _indicesByItem[entry] = _itemsByIndex.Count;
            _itemsByIndex[_itemsByIndex.Count] = entry;
        }
    }

    /// <summary>
    /// The entries' texts in list order.
    /// </summary>
    public List<string> Items => _itemsByIndex.OrderBy(x => x.Key).Select(x => x.Value.GetDisplayText(DisplayFormatHandler)).ToList();

    /// <summary>
    /// Free text can be typed when the list holds a value range and the item can be written.
    /// </summary>
    public bool IsEditable => Variable.IsWritable && _itemsByIndex.Values.OfType<ValueRange>().Any();

    /// <summary>
    /// -1 means no entry is selected. Setting it to an entry enters that entry as if typed.
    /// </summary>
    public int SelectedIndex
    {
        get => _selectedIndex;
        set
        {
            if (_selectedIndex == value)
            {
                return;
            }

            _selectedIndex = value;
            NotifyOfPropertyChange(nameof(SelectedIndex));
            if (_itemsByIndex.TryGetValue(value, out var item))
            {
                var text = OverrideDisplayedValueForValueRange(item.GetDisplayText(DisplayFormatHandler));
                if (text != DisplayedValue)
                {
                    DisplayedValue = text;
                }
            }
        }
    }

    public abstract object GetCurrentValue();

    public override void InitFromFile(string initializer)
    {
        // A file holds the plain value text.
        if (TrySetLocalValue(initializer, StringType.ValueString) == null)
        {
            base.InitFromFile(GetDisplayedValue());
        }
    }

    protected abstract string TrySetLocalValue(string value, StringType stringType = StringType.DisplayString);
    protected abstract void SetLocalValue(ISingleValue singleValue);
    protected abstract void UpdateSelectedIndexFromLocalValue();
    protected abstract string OverrideDisplayedValueForValueRange(string value);
    protected abstract bool TryFindValueRangeItemForDisplayValue(string value, out ValueRange valueRange);

    /// <summary>
    /// The entry that stands for the value text, if any.
    /// </summary>
    protected virtual bool TryFindItemForValue(string value, out IAbstractValue abstractValue)
    {
        abstractValue = _itemsByIndex.Values.OfType<ISingleValue>().FirstOrDefault(x => x.GetDisplayText(DisplayFormatHandler) == value);
        return abstractValue != null;
    }

    /// <summary>
    /// A single value's name sets that value; a range's name leaves the value to be typed; any
    /// other text is parsed (and checked against the range).
    /// </summary>
    protected sealed override string ParseAndValidateValueInternal(string value)
    {
        var singleValue = _itemsByIndex.Values.OfType<ISingleValue>().FirstOrDefault(x => x.GetDisplayText(DisplayFormatHandler) == value);
        if (singleValue != null)
        {
            SetLocalValue(singleValue);
            UpdateSelectedIndexFromLocalValue();
            return null;
        }

        if (_itemsByIndex.Values.OfType<ValueRange>().Any(x => x.GetNameDisplayText(DisplayFormatHandler) == value))
        {
            return null;
        }

        var error = TrySetLocalValue(value);
        if (error == null && TryFindValueRangeItemForDisplayValue(value, out var valueRange))
        {
            _selectedIndex = _indicesByItem[valueRange];
            NotifyOfPropertyChange(nameof(SelectedIndex));
        }

        return error;
    }

    protected override void PostUpdateFromDevice()
    {
        base.PostUpdateFromDevice();
        UpdateSelectedIndexFromLocalValue();
    }
}
