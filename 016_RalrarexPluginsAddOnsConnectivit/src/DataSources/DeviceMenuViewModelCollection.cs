/*
 * Holds the PDI, PDO and parameter item view models as three arrays.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
	public class DeviceMenuViewModelCollection
	{
		public DeviceMenuViewModelCollection(
			IEnumerable<IItemViewModel> pdiItems,
			IEnumerable<IItemViewModel> pdoItems,
			IEnumerable<IItemViewModel> parameterItems)
		{
			// ToArray copies each sequence once, so later changes to the passed sequences are not
			// seen; a null argument throws ArgumentNullException.
			PdiItems = pdiItems.ToArray();
			PdoItems = pdoItems.ToArray();
			ParameterItems = parameterItems.ToArray();
		}

		public IItemViewModel[] PdiItems { get; }
		public IItemViewModel[] PdoItems { get; }
		public IItemViewModel[] ParameterItems { get; }
	}
}
