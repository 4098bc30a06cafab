/*
 * Collects the value ranges and single values of a data item into descriptors sorted by their
 * numeric value. Typed subclasses supply the key type: unsigned, signed or float. Ranges appear as
 * "min - max" text after scaling, and single values appear as their value text.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
	public class ComplexRangeInfo<T> : RangeInfo
	{
		readonly SortedDictionary<T, RangeDescriptor> _ranges;

		public ComplexRangeInfo(List<AbstractValue> ranges, ScalingHandler scalingHandler)
		{
			_ranges = new SortedDictionary<T, RangeDescriptor>();
			foreach (var r in ranges)
			{
				if (r is ValueRange range)
				{
					// The unboxing cast needs GetSortableValue to return exactly T, and Add throws
					// when the key is already present; neither failure is caught for ranges.
					_ranges.Add((T) GetSortableValue(range), new RangeDescriptor(range.Name,
						GetMinimum(range, scalingHandler) + " - " + GetMaximum(range, scalingHandler)));
				}
				if (r is SingleValueBase sv)
				{
					// For single values, a failed cast or duplicate key is written to the console
					// and only that value is skipped.
					try
					{
						_ranges.Add((T) GetSortableValue((ISingleValue) sv), new RangeDescriptor(sv.Name, GetValue(sv) ?? ""));
					}
					catch (Exception e)
					{
						Console.WriteLine(e);
					}
				}
			}
		}

		/// <summary>
		/// Values come out in ascending key order, for example 0, 5, 10, whatever order the ranges
		/// were given in.
		/// </summary>
		public IEnumerable<RangeDescriptor> RangeInfos => _ranges.Values;
	}

	public class UIntegerComplexRangeInfo : ComplexRangeInfo<UInt64>
	{
		public UIntegerComplexRangeInfo(List<AbstractValue> ranges, ScalingHandler scalingHandler) 
			: base(ranges, scalingHandler)
		{
		}
	}

	public class IntegerComplexRangeInfo : ComplexRangeInfo<Int64>
	{
		public IntegerComplexRangeInfo(List<AbstractValue> ranges, ScalingHandler scalingHandler)
			: base(ranges, scalingHandler)
		{
		}
	}

	public class FloatComplexRangeInfo : ComplexRangeInfo<Single>
	{
		public FloatComplexRangeInfo(List<AbstractValue> ranges, ScalingHandler scalingHandler)
			: base(ranges, scalingHandler)
		{
		}
	}
}
