/*
 * Builds the power supply voltage group of a device view, shown only for documents of the
 * configured types. When its components are initialized it reads the current device model and adds
 * a "Resettable" section and then a "Lifetime" section, each only if the device exposes at least
 * one matching parameter or command. Minimum and maximum voltages appear as numeric text-block
 * components. A reset button sends the device's voltage reset command, but only after the user
 * confirms in a Yes/No dialog shown through the window manager kept from construction.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;

public sealed class PowerSupplyGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
{
	/// <summary>
	/// Document types this group belongs to, used by IsGroupAssociatedWith.
	/// </summary>
	private readonly IEnumerable<Type> _associatedDocTypes;
	private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
	/// <summary>
	/// Used only to show the reset confirmation dialog.
	/// </summary>
	private readonly IWindowManager _windowManager;

	public override string DisplayName => GroupTitles.PowerSupplyVoltage;
	public override bool IsOnAlternativePane => false;

	public PowerSupplyGroupViewModel(
		IDeviceModelManager deviceModelManager,
		IWindowManager windowManager,
		IEnumerable<Type> associatedDocTypes, 
		IHelpTipServiceAllocator helpTipServiceAllocator,
		string? helpId = default,
		int sortingIndex = 3) 
		: base(deviceModelManager)
	{
		_windowManager = windowManager;
		_associatedDocTypes = associatedDocTypes;

		SortingIndex = sortingIndex;

		_helpTipServiceAllocator = helpTipServiceAllocator;

		// A help tip is registered only when an id is given, so a null or empty helpId leaves the
		// group without one.
		if (!helpId.IsNullOrEmpty())
		{
			_helpTipServiceAllocator.Assign(this, helpId);
		}
	}

	/// <summary>
	/// The item argument is not consulted, so the result depends on the doc alone. IsInstanceOfType
	/// also matches subclasses and implemented interfaces, so a doc deriving from a listed type
	/// counts. An empty type list gives false for every doc.
	/// </summary>
	public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
	{
		return _associatedDocTypes.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc));
	}

	protected override void InitializeDeviceGroupComponents()
	{
		// The section is created only when one of the checks in HasResettableParameter holds, so
		// the view never gets an empty Resettable section. The checks inside repeat those
		// conditions so that only the items actually present are added.
		if (HasResettableParameter())
		{
			var resettableSection = AddSection(new DeviceGroupSectionViewModel("Resettable"));

			if (DeviceModel.HasParameter<IPowerSupplyResettableMinVoltageParameter>())
			{
				var deviceGroupTextAndTextBlockParameterNumericViewModel = new DeviceGroupTextAndTextBlockParameterNumericViewModel(
					DeviceModel.GetParameter<PowerSupplyResettableMinVoltageParameter>());

				resettableSection.AddComponent(deviceGroupTextAndTextBlockParameterNumericViewModel);
			}

			if (DeviceModel.HasParameter<IPowerSupplyResettableMaxVoltageParameter>())
			{
				var deviceGroupTextAndTextBlockParameterNumericViewModel = new DeviceGroupTextAndTextBlockParameterNumericViewModel(
					DeviceModel.GetParameter<PowerSupplyResettableMaxVoltageParameter>());

				resettableSection.AddComponent(deviceGroupTextAndTextBlockParameterNumericViewModel);
			}

			// The button's action is ResetVoltageResettableData, which asks for confirmation
			// before sending anything to the device.
			if (DeviceModel.HasCommand<PowerSupplyVoltageResetCommand>())
			{
				var deviceGroupTextAndTextBlockParameterNumericViewModel = new DeviceGroupButtonViewModel(
					"Reset min./max.",
					ResetVoltageResettableData);

				resettableSection.AddComponent(deviceGroupTextAndTextBlockParameterNumericViewModel);
			}
		}

		// Same pattern as above: the Lifetime section exists only if at least one of the two
		// lifetime parameters is present.
		if (HasLifeTimeParameter())
		{
			var lifeTimeSection = AddSection(new DeviceGroupSectionViewModel("Lifetime"));
			
			if (DeviceModel.HasParameter<IPowerSupplyLifeTimeMinVoltageParameter>())
			{
				var deviceGroupTextAndTextBlockParameterNumericViewModel = new DeviceGroupTextAndTextBlockParameterNumericViewModel(
					DeviceModel.GetParameter<IPowerSupplyLifeTimeMinVoltageParameter>());

				lifeTimeSection.AddComponent(deviceGroupTextAndTextBlockParameterNumericViewModel);
			}

			if (DeviceModel.HasParameter<IPowerSupplyLifeTimeMaxVoltageParameter>())
			{
				var deviceGroupTextAndTextBlockParameterNumericViewModel = new DeviceGroupTextAndTextBlockParameterNumericViewModel(
					DeviceModel.GetParameter<IPowerSupplyLifeTimeMaxVoltageParameter>());

				lifeTimeSection.AddComponent(deviceGroupTextAndTextBlockParameterNumericViewModel);
			}
		}
	}

	private bool HasLifeTimeParameter()
	{
		return DeviceModel.HasParameter<IPowerSupplyLifeTimeMinVoltageParameter>() ||
				DeviceModel.HasParameter<IPowerSupplyLifeTimeMaxVoltageParameter>();
	}

	/// <summary>
	/// Includes the reset command, so a device with only the command and neither min/max parameter
	/// still gets the section, holding just the button.
	/// </summary>
	private bool HasResettableParameter()
	{
		return DeviceModel.HasParameter<IPowerSupplyResettableMinVoltageParameter>() ||
				DeviceModel.HasParameter<IPowerSupplyResettableMaxVoltageParameter>() ||
				DeviceModel.HasCommand<PowerSupplyVoltageResetCommand>();
	}

	private async Task ResetVoltageResettableData()
	{
		var message = "Are you sure that you want to reset the monitored minimum/maximum values of the power supply voltage?";
		var dialogViewModel = new DialogViewModel("Attention", message, DialogSize.Small, DefaultButtons.YesAndNo);

		var result = await _windowManager.ShowSelfClosingDialogAsync(this, dialogViewModel);
		// A null result and a No answer both leave the device untouched; the command is sent only
		// when the dialog returns true.
		if (result.HasValue && result.Value)
		{
			DeviceModel.GetCommand<PowerSupplyVoltageResetCommand>().SendCommand();
		}
	}
}
