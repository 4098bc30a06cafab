/*
 * Base for parameter sources that wrap one sensor variable. It picks ValueType from the kind of
 * editor on the table item, and each call hands out a new sampled or plain observable over the
 * variable.
 */
using System;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Signals;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using System.Reactive.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
	public abstract class ObservableParameterContentSource : ParameterContentSource, IObservableParameterContentSource
	{
		private readonly ISensorVariable _variable;

		protected ObservableParameterContentSource(
			IItemViewModel tableItem,
			string id,
			string fullName,
			ICyclicUpdateSwitch cyclicUpdateSwitch,
			ISensor sensor,
			ISensorVariable variable) 
			: base(tableItem, id, fullName, cyclicUpdateSwitch, sensor)
		{
			_variable = variable;
			// Runs after the base constructor, since GetValueType reads TableItem.
			ValueType = GetValueType();
		}

		public ISampledObservable<Sample<TContent>> Sample<TContent>()
		{
			// Unlike GetObservable, the sampled form is also given the cyclic update switch.
			return new SampledIoddParameterObservable<TContent>(_variable, CyclicUpdateSwitch);
		}

		public Ralrarex.Common.Interfaces.IObservable<Sample<TContent>> GetObservable<TContent>()
		{
			return new IoddParameterObservable<TContent>(_variable);
		}

		private Type GetValueType()
		{
			// The first matching editor type wins; an item without an editor, or with any editor
			// not listed, falls back to IReadOnlyIoddParameter. For example, a
			// BooleanReadonlyViewModel editor yields IBooleanReadOnlyIoddParameter, and a
			// ValueEditorViewModel yields IIoddParameter.
			var itemWithValueEditor = TableItem as IHaveValueEditor;
			if (itemWithValueEditor == null)
			{
				return typeof(IReadOnlyIoddParameter);
			}
			else if (itemWithValueEditor.ValueEditor is ValueEditorViewModel)
			{
				return typeof(IIoddParameter);
			}
			else if (itemWithValueEditor.ValueEditor is BooleanReadonlyViewModel)
			{
				return typeof(IBooleanReadOnlyIoddParameter);
			}
			else if (itemWithValueEditor.ValueEditor is FloatReadonlyItemViewModel 
				|| itemWithValueEditor.ValueEditor is IntegerReadonlyItemViewModel
				|| itemWithValueEditor.ValueEditor is UIntegerReadonlyItemViewModel)
			{
				return typeof(INumericReadOnlyIoddParameter);
			}
			return typeof(IReadOnlyIoddParameter);
		}
	}
}
