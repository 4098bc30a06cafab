/*
 * Builds the output settings group for EBxxx device models. On initialization it adds sections for
 * output debounce time, output mode and function, binds each section's input component to a device
 * parameter and assigns it a help tip. The debounce section is added only when the device model
 * has that parameter. Derived classes supply the mode and function parameters, and the mode
 * section's help id depends on the concrete device model type.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using System;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.InputOutput.Bases;

public abstract class OutputSettingsGroupViewModelBase(
	IDeviceModelManager deviceModelManager,
	IHelpTipServiceAllocator helpTipServiceAllocator
	) : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>(
		deviceModelManager)
{
	private readonly IHelpTipServiceAllocator _helpTipServiceAllocator = helpTipServiceAllocator;

	public override string DisplayName => GroupTitles.OutputSettings;

	public override int SortingIndex => 1;

	/// <summary>
	/// Both are read during InitializeDeviceGroupComponents, so derived classes must be able to
	/// return them by then.
	/// </summary>
	protected abstract IOutputFunctionParameter FunctionParameter { get; }
	protected abstract IOutputModeParameter ModeParameter { get; }

	protected override void InitializeDeviceGroupComponents()
	{
		if (DeviceModel.HasParameter<IOutputDebounceTimeParameter>())
		{
			var outputDebounceTimeSection = AddSection(
				new DeviceGroupSectionViewModel(
					DeviceModel.GetParameter<IOutputDebounceTimeParameter>().Title));

			outputDebounceTimeSection.AddComponent(
				new DeviceGroupTextAndTextBoxViewModel(
					DeviceModel.GetParameter<IOutputDebounceTimeParameter>()));

			_helpTipServiceAllocator.Assign(outputDebounceTimeSection, Help.HelpIds.InputOutputDebounceTime);
		}

		var outputModeSection = AddSection(
			new DeviceGroupSectionViewModel(
				ModeParameter.Title));

		outputModeSection.AddComponent(
			new DeviceGroupRadioBoxViewModel(
				ModeParameter));

		_helpTipServiceAllocator.Assign(outputModeSection, GetOutputModeHelpId());

		// Unlike the other sections, this one uses a fixed title instead of the parameter's Title.
		var functionSection = AddSection(
			new DeviceGroupSectionViewModel(
				"Function"));

		functionSection.AddComponent(
			new DeviceGroupRadioButtonsViewModel(
				FunctionParameter));

		_helpTipServiceAllocator.Assign(functionSection, Help.HelpIds.InputOutputFunction);
	}

	/// <summary>
	/// Model 40001 has its own help id, and models 40003 through 40013 share the 40010 id. Any
	/// other model throws ArgumentOutOfRangeException, which stops group initialization, so a new
	/// model type needs its own arm here.
	/// </summary>
	private string GetOutputModeHelpId()
	{
		return DeviceModel switch
		{
			EBxxxDeviceModel40001 => Help.HelpIds.InputOutputMode40001,
			EBxxxDeviceModel40003 or
			EBxxxDeviceModel40005 or
			EBxxxDeviceModel40007 or
			EBxxxDeviceModel40009 or
			EBxxxDeviceModel40010 or
			EBxxxDeviceModel40011 or
			EBxxxDeviceModel40013 => Help.HelpIds.InputOutputMode40010,
			_ => throw new ArgumentOutOfRangeException(nameof(DeviceModel))
		};
	}
}
