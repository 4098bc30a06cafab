/*
 * Builds the sorted rows of a table of named values or ranges from a fixed list of AbstractValue
 * entries. The constructor stores the list and fills RangeInfos at once through
 * UpdateDisplayProperties, so the rows exist as soon as the object is built. Each entry is keyed
 * by its sortable value cast to T, so rows come out in ascending value order whatever the input
 * order. The two closed subclasses only pick T: long for integer ranges and float for float
 * ranges.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Ralrarex.Common;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges
{
  /// <summary>
  /// Creates info of complex data item lists with fixed length.
  /// </summary>
  /// <typeparam name="T">The type of the range</typeparam>
  public class ComplexRangeInfo<T> : ComplexRangeInfoBase
  {
    private readonly List<AbstractValue> _ranges;

    public ComplexRangeInfo(List<AbstractValue> ranges, IDisplayFormatHandler displayFormatHandler, IUnit unit)
      : base(unit, displayFormatHandler)
    {
      // The list must be assigned before UpdateDisplayProperties runs, because that method reads
      // it.
      _ranges = ranges;
      UpdateDisplayProperties();
    }

    protected sealed override void UpdateDisplayProperties()
    {
      // Sorting by key puts entries whose sortable values are 5, 1 and 3 into rows in the order 1,
      // 3, 5.
      var displayList = new SortedDictionary<T, RangeDescriptor>();

      foreach (var range in _ranges)
      {
        if (range is ValueRange valueRange)
        {
          // The cast unboxes, so the boxed value must be exactly T, such as a long for
          // IntegerComplexRangeInfo. A wrong type, or a key that is already present, throws here,
          // and nothing in this method catches it. Text stays null unless the name was set
          // explicitly.
          displayList.Add((T)valueRange.GetSortableValue(), new RangeDescriptor(valueRange.IsNameExplicitlySet ? valueRange.Name : null, valueRange.GetValueDisplayText(_displayFormatHandler)));
        }

        if (range is SingleValueBase singleValue)
        {
          // For single values, a bad cast or a duplicate key is written to the console and that
          // entry is skipped, while the remaining entries are still added.
          try
          {
            displayList.Add((T)singleValue.GetSortableValue(), new RangeDescriptor(singleValue.IsNameExplicitlySet ? singleValue.Name : null, singleValue.GetDisplayValue(_displayFormatHandler)));
          }
          catch (Exception ex)
          {
            Console.WriteLine(ex);
          }
        }
      }

      // The old rows are cleared and the new sorted rows added between CollectionChangeBegin and
      // CollectionChangeEnd.
      RangeInfos.CollectionChangeBegin();
      RangeInfos.Clear();
      RangeInfos.AddRange(displayList.Values);
      RangeInfos.CollectionChangeEnd();
    }
  }

  public class IntegerComplexRangeInfo : ComplexRangeInfo<long>
  {
    public IntegerComplexRangeInfo(List<AbstractValue> ranges, IDisplayFormatHandler displayFormatHandler, IUnit unit = null)
      : base(ranges, displayFormatHandler, unit)
    {
    }
  }

  public class FloatComplexRangeInfo : ComplexRangeInfo<float>
  {
    public FloatComplexRangeInfo(List<AbstractValue> ranges, IDisplayFormatHandler displayFormatHandler, IUnit unit = null)
      : base(ranges, displayFormatHandler, unit)
    {
    }
  }
}
