/*
 * Builds the process data out group, which is placed at the bottom and on the alternative pane and
 * is shown for documents of the configured types. On initialization it checks the device model for
 * twelve signal kinds in a fixed order. For each signal the device has, it adds a
 * text-and-toggle-switch component, so components are added in the order of the checks. Signals
 * the device lacks are skipped without a placeholder.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;

public sealed class ProcessDataOutGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
{
	private readonly IEnumerable<Type> _associatedDocTypes;

	#region Properties

	public override string DisplayName => GroupTitles.ProcessDataOut;
	public override bool IsOnBottom => true;
	public override bool IsOnAlternativePane => true;

	#endregion


	/// <summary>
	/// The default sortingIndex is int.MaxValue, unlike the default of 3 used by the power supply
	/// and quality groups.
	/// </summary>
	public ProcessDataOutGroupViewModel
		(IDeviceModelManager deviceModelManager,
		IEnumerable<Type> associatedDocTypes,
		IHelpTipServiceAllocator helpTipServiceAllocator,
		string? helpId = null,
		int sortingIndex = int.MaxValue)
		: base(deviceModelManager)
	{
		_associatedDocTypes = associatedDocTypes;

		SortingIndex = sortingIndex;

		// A help tip is assigned only for a non-null, non-empty helpId; otherwise the group has
		// none.
		if (!helpId.IsNullOrEmpty())
		{
			helpTipServiceAllocator.Assign(this, helpId);
		}
	}

	/// <summary>
	/// Ignores the item and matches the doc against the configured types, including derived types.
	/// An empty type list matches nothing.
	/// </summary>
	public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
	{
		return _associatedDocTypes.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc));
	}

	protected override void InitializeDeviceGroupComponents()
	{
		// This signal and the next four pass false as the switch component's second constructor
		// argument.
		if (DeviceModel.HasSignal<ISampleAndHoldTriggerSignal>())
		{
			AddComponent(
				new DeviceGroupTextAndToggleSwitchViewModel(
					DeviceModel.GetSignal<ISampleAndHoldTriggerSignal>(),
					false));
		}

		if (DeviceModel.HasSignal<ITeachInOffsetTaringSignal>())
		{
			AddComponent(
				new DeviceGroupTextAndToggleSwitchViewModel(
					DeviceModel.GetSignal<ITeachInOffsetTaringSignal>(),
					false));
		}

		if (DeviceModel.HasSignal<IMemoryResetSignal>())
		{
			AddComponent(
				new DeviceGroupTextAndToggleSwitchViewModel(
					DeviceModel.GetSignal<IMemoryResetSignal>(),
					false));
		}

		if (DeviceModel.HasSignal<ITeachInSensitivitySignal>())
		{
			AddComponent(
				new DeviceGroupTextAndToggleSwitchViewModel(
					DeviceModel.GetSignal<ITeachInSensitivitySignal>(),
					false));
		}

		if (DeviceModel.HasSignal<IFindMeSignal>())
		{
			AddComponent(
				new DeviceGroupTextAndToggleSwitchViewModel(
					DeviceModel.GetSignal<IFindMeSignal>(),
					false));
		}

		// This signal and the next two omit the second argument, so the switch constructor's
		// default applies to them instead of the false passed elsewhere.
		if (DeviceModel.HasSignal<IDisableOscillatorSignal>())
		{
			AddComponent(
				new DeviceGroupTextAndToggleSwitchViewModel(
					DeviceModel.GetSignal<IDisableOscillatorSignal>()));
		}

		if (DeviceModel.HasSignal<ITransmitterSignal>())
		{
			AddComponent(
				new DeviceGroupTextAndToggleSwitchViewModel(
					DeviceModel.GetSignal<ITransmitterSignal>()));
		}

		if (DeviceModel.HasSignal<ILaserStateSignal>())
		{
			AddComponent(
				new DeviceGroupTextAndToggleSwitchViewModel(
					DeviceModel.GetSignal<ILaserStateSignal>()));
		}

		// From here on, the trigger, hold and CSC signals pass false again, like the first five.
		if (DeviceModel.HasSignal<ITriggerSignal>())
		{
			AddComponent(
				new DeviceGroupTextAndToggleSwitchViewModel(
					DeviceModel.GetSignal<ITriggerSignal>(),
					false));
		}

		if (DeviceModel.HasSignal<ITransducerSignal>())
		{
			AddComponent(
				new DeviceGroupTextAndToggleSwitchViewModel(
					DeviceModel.GetSignal<ITransducerSignal>()));
		}

		if (DeviceModel.HasSignal<IHoldSignal>())
		{
			AddComponent(
				new DeviceGroupTextAndToggleSwitchViewModel(
					DeviceModel.GetSignal<IHoldSignal>(),
					false));
		}

		if (DeviceModel.HasSignal<ICscSignal>())
		{
			AddComponent(
				new DeviceGroupTextAndToggleSwitchViewModel(
					DeviceModel.GetSignal<ICscSignal>(),
					false));
		}
	}
}
