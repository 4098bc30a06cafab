/*
 * Shows five bits of the device model's encoder warnings parameter as separate indicators in a
 * group placed on the alternative pane. The constructor stores the association condition and
 * sorting index and optionally registers a help tip. IsGroupAssociatedWith decides whether the
 * group applies to an item by passing that condition to the shared device-model check.
 * InitializeDeviceGroupComponents then builds one text-and-indicator component per bit, each bound
 * to the same parameter and given two complementary states, so exactly one colour matches any
 * value.
 */
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;

public sealed class SafetyEncoderWarningsGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
{
	/// <summary>
	/// Condition handed to the device-model association check; when it is null the group never
	/// associates with any item.
	/// </summary>
	private readonly DeviceModelDependentIsAssociatedCondition _deviceModelDependentIsAssociatedCondition;

	public SafetyEncoderWarningsGroupViewModel(IDeviceModelManager deviceModelManager,
		DeviceModelDependentIsAssociatedCondition deviceModelDependentIsAssociatedCondition,
		IHelpTipServiceAllocator helpTipServiceAllocator,
		string helpId = null, int sortingIndex = 1)
		: base(deviceModelManager)
	{
		_deviceModelDependentIsAssociatedCondition = deviceModelDependentIsAssociatedCondition;
		SortingIndex = sortingIndex;
		// A null or empty help id skips registration, so the group then gets no help tip from the
		// allocator.
		if (!helpId.IsNullOrEmpty())
		{
			helpTipServiceAllocator.Assign(this, helpId);
		}
	}

	public override string DisplayName => GroupTitles.EncoderWarnings;

	public override bool IsOnAlternativePane => true;

	public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
	{
		// The null test comes first and short-circuits, so the extension method is never called
		// without a condition.
		return _deviceModelDependentIsAssociatedCondition != null && this.IsAssociatedWithDeviceModel(item, doc, DeviceModelManager, _deviceModelDependentIsAssociatedCondition);
	}

	protected override void InitializeDeviceGroupComponents()
	{
		// When the device model lacks this parameter no components are added and the group stays
		// empty.
		if (DeviceModel.HasParameter<EncoderWarningsParameter>())
		{
			EncoderWarningsParameter encoderWarningsParameter = DeviceModel.GetParameter<EncoderWarningsParameter>();

			// Every component reads the same parameter, and its states test a single bit with a
			// mask, here 1 << 2 = 4.
			DeviceGroupTextAndParameterIndicatorViewModel cpuWatchdogStatusComponent = this.AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("CPU watchdog status", encoderWarningsParameter));
			// A clear bit maps to the inactive colour and a set bit to the warning colour; the
			// text is empty, so only the colour shows the state. For a value of 0x1014 (4116),
			// bits 2, 4 and 12 are set, so CPU watchdog and battery charge show the warning colour
			// and data integrity shows the alert colour.
			cpuWatchdogStatusComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 2)) == 0, string.Empty, SignalColors.InActiveColor));
			cpuWatchdogStatusComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 2)) != 0, string.Empty, SignalColors.WarningColor));

			DeviceGroupTextAndParameterIndicatorViewModel batteryChargeComponent = this.AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Battery charge", encoderWarningsParameter));
			batteryChargeComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 4)) == 0, string.Empty, SignalColors.InActiveColor));
			batteryChargeComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 4)) != 0, string.Empty, SignalColors.WarningColor));

			// From bit 12 onward the set state uses the alert colour instead of the warning colour
			// used for bits 2 and 4.
			DeviceGroupTextAndParameterIndicatorViewModel dataIntegrityComponent = this.AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Data integrity", encoderWarningsParameter));
			dataIntegrityComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 12)) == 0, string.Empty, SignalColors.InActiveColor));
			dataIntegrityComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 12)) != 0, string.Empty, SignalColors.AlertColor));

			DeviceGroupTextAndParameterIndicatorViewModel generalHardwareComponent = this.AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("General hardware", encoderWarningsParameter));
			generalHardwareComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 13)) == 0, string.Empty, SignalColors.InActiveColor));
			generalHardwareComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 13)) != 0, string.Empty, SignalColors.AlertColor));

			DeviceGroupTextAndParameterIndicatorViewModel dataAcquisitionComponent = this.AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Data acquisition", encoderWarningsParameter));
			dataAcquisitionComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 14)) == 0, string.Empty, SignalColors.InActiveColor));
			dataAcquisitionComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 14)) != 0, string.Empty, SignalColors.AlertColor));
		}
	}
}
