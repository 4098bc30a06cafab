/*
 * Provides parameter reading for Flex sensors in a Flex sensor table document and is visible only
 * on a parameter menu tab. UpdateCurrentItem stores the sensor both in the base class's _sensor
 * and in a typed field. The variable lists handed to the base come only from the sensor's plain
 * variables, leaving composite ones out.
 */
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex
{
	public class FlexParameterSyncViewModel :
		ParameterSyncViewModelBase,
		IDependOnSelectedTab
	{
		private IFlexSensor _flexSensor;

		public FlexParameterSyncViewModel(INotificationService notificationService) : base(notificationService)
		{
		}

		/// <summary>
		/// Constant false, so the write-all action is never available for Flex sensors.
		/// </summary>
		public bool CanWriteAll => false;

		public void SetTab(ITabItem tab)
		{
			// A tab that does not expose a menu tree type hides the group.
			IsVisible = tab is IHaveMenuTreeType haveMenuTreeType &&
						haveMenuTreeType.MenuTreeType == MenuTreeType.PARAMETER;
		}

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
		{
			return doc is FlexSensorTableDocViewModel;
		}

		public override void UpdateCurrentItem(IItemModelContainer item)
		{
			base.UpdateCurrentItem(item);

			// A null or non-sensor item leaves both stored sensor references unchanged.
			if (item?.ItemModel is not IFlexSensor flexSensor)
			{
				return;
			}

			_sensor = flexSensor;
			_flexSensor = flexSensor;
		}

		protected override ISensorVariable[] GetReadableVariables()
		{
			var variables = _flexSensor.Variables.ExtractCompositeAndPlainVariables().plainVariables;
			// Only readable plain variables are returned, while GetVariableList returns every
			// plain variable.
			return variables.Where(variable => variable.IsReadable).ToArray();
		}

		protected override List<ISensorVariable> GetVariableList()
		{
			var variables = _flexSensor.Variables.ExtractCompositeAndPlainVariables().plainVariables;
			return variables.ToList();
		}
	}
}
