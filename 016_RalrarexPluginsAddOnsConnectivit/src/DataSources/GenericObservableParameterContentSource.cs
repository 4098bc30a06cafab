/*
 * Makes the abstract observable parameter source instantiable without adding behaviour: every
 * argument goes unchanged to the base constructor, which also picks ValueType from the table
 * item's value editor.
 */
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
	public class GenericObservableParameterContentSource : ObservableParameterContentSource
	{
		/// <summary>
		/// Adds no state of its own; sampling and observables come wholly from the base class.
		/// </summary>
		public GenericObservableParameterContentSource(
			IItemViewModel tableItem, 
			string id, 
			string fullName,
			ICyclicUpdateSwitch cyclicUpdateSwitch,
			ISensor sensor,
            ISensorVariable variable) 
			: base(tableItem, id, fullName, cyclicUpdateSwitch, sensor, variable)
		{
		}
	}
}
