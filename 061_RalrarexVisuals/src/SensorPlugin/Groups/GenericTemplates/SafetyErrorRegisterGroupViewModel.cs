/*
 * Shows four bits of the device model's safety error register parameter as indicators in a group
 * on the alternative pane. Construction stores the association condition and sorting index and
 * registers a help tip only when a help id is given. IsGroupAssociatedWith passes the condition to
 * the shared device-model check and returns false when there is none.
 * InitializeDeviceGroupComponents adds one component per bit, all bound to the same parameter,
 * each with a clear state and a set state.
 */
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;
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

public sealed class SafetyErrorRegisterGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
{
	/// <summary>
	/// Used in the association check; a null value means the group is never associated with any
	/// item.
	/// </summary>
	private readonly DeviceModelDependentIsAssociatedCondition _deviceModelDependentIsAssociatedCondition;

	public SafetyErrorRegisterGroupViewModel(IDeviceModelManager deviceModelManager,
		DeviceModelDependentIsAssociatedCondition deviceModelDependentIsAssociatedCondition,
		IHelpTipServiceAllocator helpTipServiceAllocator,
		string helpId = null, int sortingIndex = 1)
		: base(deviceModelManager)
	{
		_deviceModelDependentIsAssociatedCondition = deviceModelDependentIsAssociatedCondition;
		SortingIndex = sortingIndex;
		// Help tip assignment is skipped for a null or empty id.
		if (!helpId.IsNullOrEmpty())
		{
			helpTipServiceAllocator.Assign(this, helpId);
		}
	}

	public override string DisplayName => GroupTitles.ErrorRegister;

	public override bool IsOnAlternativePane => true;

	public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
	{
		return _deviceModelDependentIsAssociatedCondition != null && this.IsAssociatedWithDeviceModel(item, doc, DeviceModelManager, _deviceModelDependentIsAssociatedCondition);
	}

	protected override void InitializeDeviceGroupComponents()
	{
		// Without this parameter the group gets no components.
		if (DeviceModel.HasParameter<SafetyErrorRegisterParameter>())
		{
			SafetyErrorRegisterParameter safetyErrorRegisterParameter =
				DeviceModel.GetParameter<SafetyErrorRegisterParameter>();

			// The masks used are 1 << 0 = 1, 1 << 2 = 4, 1 << 4 = 16 and 1 << 7 = 128; no
			// component shows any other bit of the value.
			DeviceGroupTextAndParameterIndicatorViewModel genericErrorComponent = this.AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Generic error", safetyErrorRegisterParameter));
			// The two predicates are complementary, so exactly one state matches, and every set
			// bit here uses the alert colour. For a register value of 0x84 (132), bits 2 and 7 are
			// set, so voltage and manufacturer-specific errors show the alert colour while generic
			// and communication errors stay inactive.
			genericErrorComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 0)) == 0, string.Empty, SignalColors.InActiveColor));
			genericErrorComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 0)) != 0, string.Empty, SignalColors.AlertColor));

			DeviceGroupTextAndParameterIndicatorViewModel voltageErrorComponent = this.AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Voltage error", safetyErrorRegisterParameter));
			voltageErrorComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 2)) == 0, string.Empty, SignalColors.InActiveColor));
			voltageErrorComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 2)) != 0, string.Empty, SignalColors.AlertColor));

			DeviceGroupTextAndParameterIndicatorViewModel communicationErrorComponent = this.AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Communication error", safetyErrorRegisterParameter));
			communicationErrorComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 4)) == 0, string.Empty, SignalColors.InActiveColor));
			communicationErrorComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 4)) != 0, string.Empty, SignalColors.AlertColor));

			DeviceGroupTextAndParameterIndicatorViewModel manufacturerSpecificErrorComponent = this.AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Manufacturer-specific error", safetyErrorRegisterParameter));
			manufacturerSpecificErrorComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 7)) == 0, string.Empty, SignalColors.InActiveColor));
			manufacturerSpecificErrorComponent.States.Add(new StateIndicatorState<int>(i => (i & (1 << 7)) != 0, string.Empty, SignalColors.AlertColor));
		}
	}
}
