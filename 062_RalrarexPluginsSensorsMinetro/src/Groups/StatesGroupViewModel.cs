/*
 * Shows the binary output, quality bit and alarm bit of a Minetro device as state indicators on
 * the alternative pane of parametrization and monitoring documents. Each indicator maps signal
 * value 0 to the inactive color and value 1 to a color specific to that signal, with empty text
 * for both states. The indicators are added directly to the group, without sections, in the order
 * binary out, quality bit, alarm bit.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.Minetro.Docs;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

namespace Ralrarex.Plugins.Sensors.Minetro.Groups
{
	public sealed class StatesGroupViewModel :
		DeviceGroupBaseViewModel<MinetroDeviceModelBase>
	{
		public StatesGroupViewModel(
			IDeviceModelManager deviceModelManager
			):
			base(deviceModelManager)
		{
		}
		public override string DisplayName => GroupTitles.States;
		/// <summary>
		/// This index is lower than the value 2 used by the condition data and local user interface
		/// groups.
		/// </summary>
		public override int SortingIndex => 1;
		public override bool IsOnAlternativePane => true;
		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
		{
			return doc is ParametrizationDocViewModel ||
			       doc is MonitoringDocViewModel;
		}

		/// <summary>
		/// All three signals are fetched without an attachment check, so every model under
		/// MinetroDeviceModelBase is expected to provide them.
		/// </summary>
		protected override void InitializeDeviceGroupComponents()
		{
			// States are keyed by the integer signal value: 0 shows the inactive color and 1 shows
			// the OK color. No other value has an entry.
			var binaryOutStateControl =
				new DeviceGroupTextAndStateIndicatorViewModel("Binary out",
					DeviceModel.GetSignal<BinaryOutStateSignal>());
			binaryOutStateControl.States.Add(new StateIndicatorState<int>(0, string.Empty,
				SignalColors.InActiveColor));
			binaryOutStateControl.States.Add(new StateIndicatorState<int>(1, string.Empty,
				SignalColors.OkColor));
			AddComponent(binaryOutStateControl);


			// Uses the same 0/1 mapping as the binary output, except that a quality bit of 1 uses
			// ActiveColor instead of OkColor.
			var qualityBitStateControl = new DeviceGroupTextAndStateIndicatorViewModel("Quality bit",
				DeviceModel.GetSignal<QualityBitStateSignal>());
			qualityBitStateControl.States.Add(new StateIndicatorState<int>(0, string.Empty,
				SignalColors.InActiveColor));
			qualityBitStateControl.States.Add(new StateIndicatorState<int>(1, string.Empty,
				SignalColors.ActiveColor));
			AddComponent(qualityBitStateControl);

			// An alarm bit of 1 is shown in AlertColor, and 0 is shown in the inactive color like
			// the other indicators.
			var alarmBitStateControl = new DeviceGroupTextAndStateIndicatorViewModel("Alarm bit",
				DeviceModel.GetSignal<AlarmStateSignal>());
			alarmBitStateControl.States.Add(new StateIndicatorState<int>(0, string.Empty,
				SignalColors.InActiveColor));
			alarmBitStateControl.States.Add(new StateIndicatorState<int>(1, string.Empty,
				SignalColors.AlertColor));
			AddComponent(alarmBitStateControl);
		}
	}
}
