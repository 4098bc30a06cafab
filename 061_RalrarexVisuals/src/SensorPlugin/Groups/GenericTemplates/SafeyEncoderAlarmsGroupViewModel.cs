/*
 * Shows six bits of the device model's encoder alarms parameter as indicators in a group on the
 * alternative pane. Unlike the warnings and error register groups, it takes no help id or help tip
 * allocator, so the constructor only stores the association condition and sorting index.
 * IsGroupAssociatedWith delegates to the shared device-model check when a condition is present.
 * InitializeDeviceGroupComponents adds one component per bit, each bound to the same parameter and
 * given a clear state and a set state in the alert colour.
 */
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;

public sealed class SafeyEncoderAlarmsGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
{
	/// <summary>
	/// If this is null, IsGroupAssociatedWith returns false for every item.
	/// </summary>
	private readonly DeviceModelDependentIsAssociatedCondition _deviceModelDependentIsAssociatedCondition;

	public SafeyEncoderAlarmsGroupViewModel(IDeviceModelManager deviceModelManager,
		DeviceModelDependentIsAssociatedCondition deviceModelDependentIsAssociatedCondition,
		int sortingIndex = 1)
		: base(deviceModelManager)
	{
		_deviceModelDependentIsAssociatedCondition = deviceModelDependentIsAssociatedCondition;
		SortingIndex = sortingIndex;
	}

	public override string DisplayName => GroupTitles.EncoderAlarms;

	public override bool IsOnAlternativePane => true;

	public override bool IsGroupAssociatedWith(IItemModelContainer item,
		IDocViewModel doc)
	{
		// The short-circuit ensures the condition is not null when it is passed on.
		return _deviceModelDependentIsAssociatedCondition != null &&
		       this.IsAssociatedWithDeviceModel(item, doc, DeviceModelManager,
			       _deviceModelDependentIsAssociatedCondition);
	}

	protected override void InitializeDeviceGroupComponents()
	{
		// No components are added when the device model has no encoder alarms parameter.
		if (DeviceModel.HasParameter<EncoderAlarmsParameter>())
		{
			EncoderAlarmsParameter encoderAlarmsParameter =
				DeviceModel.GetParameter<EncoderAlarmsParameter>();

			// Components are added for bits 0, 15, 1, 12, 13 and 14, in that sequence rather than
			// in ascending bit order.
			DeviceGroupTextAndParameterIndicatorViewModel positionErrorType1Component = this.AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel(
				"Position error type 1", encoderAlarmsParameter));
			positionErrorType1Component.States.Add(new StateIndicatorState<int>(i => (i & (1 << 0)) == 0,
				string.Empty, SignalColors.InActiveColor));
			positionErrorType1Component.States.Add(new StateIndicatorState<int>(i => (i & (1 << 0)) != 0,
				string.Empty, SignalColors.AlertColor));

			DeviceGroupTextAndParameterIndicatorViewModel positionErrorType2Component = this.AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel(
				"Position error type 2", encoderAlarmsParameter));
			// 1 << 15 is 32768, the highest bit tested in this group.
			positionErrorType2Component.States.Add(new StateIndicatorState<int>(i => (i & (1 << 15)) == 0,
				string.Empty, SignalColors.InActiveColor));
			positionErrorType2Component.States.Add(new StateIndicatorState<int>(i => (i & (1 << 15)) != 0,
				string.Empty, SignalColors.AlertColor));

			DeviceGroupTextAndParameterIndicatorViewModel
				comissioningDiagnosticStateBitsComponent = this.AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Comissioning diagnostic state", encoderAlarmsParameter));
			// For a value of 0x8002 (32770), bits 15 and 1 are set, so position error type 2 and
			// the commissioning diagnostic state show the alert colour while position error type 1
			// stays inactive.
			comissioningDiagnosticStateBitsComponent.States.Add(new StateIndicatorState<int>(
				i => (i & (1 << 1)) == 0, string.Empty, SignalColors.InActiveColor));
			comissioningDiagnosticStateBitsComponent.States.Add(new StateIndicatorState<int>(
				i => (i & (1 << 1)) != 0, string.Empty, SignalColors.AlertColor));

			// Bits 12 to 14 use the same masks, labels and alert colour as the encoder warnings
			// group, applied here to the alarms parameter.
			DeviceGroupTextAndParameterIndicatorViewModel dataIntegrityComponent = this.AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Data integrity", encoderAlarmsParameter));
			dataIntegrityComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 12)) == 0, string.Empty, SignalColors.InActiveColor));
			dataIntegrityComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 12)) != 0, string.Empty, SignalColors.AlertColor));

			DeviceGroupTextAndParameterIndicatorViewModel generalHardwareComponent = this.AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("General hardware", encoderAlarmsParameter));
			generalHardwareComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 13)) == 0, string.Empty, SignalColors.InActiveColor));
			generalHardwareComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 13)) != 0, string.Empty, SignalColors.AlertColor));

			// Bits outside the six tested ones have no indicator in this group.
			DeviceGroupTextAndParameterIndicatorViewModel dataAcquisitionComponent = this.AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Data acquisition", encoderAlarmsParameter));
			dataAcquisitionComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 14)) == 0, string.Empty, SignalColors.InActiveColor));
			dataAcquisitionComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 14)) != 0, string.Empty, SignalColors.AlertColor));
		}
	}
}
