/*
 * Builds the left-pane digital input group, which shows the digital input mode parameter as radio
 * buttons in a "Mode" section. The group is offered for either kind of input/output document. A
 * static table maps sets of mode states to help tip ids. At initialization, the states the device
 * exposes are collected and matched against that table to choose the section's help tip, if there
 * is one.
 */
using System;
using System.Linq;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Digital;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.InputOutput;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.LeftPane.InputOutput {
	public class DigitalInputGroupViewModel: DeviceGroupBaseViewModel<UxxxDeviceModelBase> {
		/// <summary>
		/// Each entry pairs a set of mode states with a help tip id. Entries are tried in order,
		/// and the first one for which HasEqualItems returns true against the device's states
		/// supplies the id.
		/// </summary>
		private static readonly Tuple<DigitalInputModeParameter.States[], string>[] DigitalInputModeHelpIdByStates = {
			new(new[] {
					DigitalInputModeParameter.States.GateInput,
					DigitalInputModeParameter.States.RegistrationTagInput,
				},
				"Uxxx.DigitalInput.GateOrRegistrationTagInput"
			),
			new(new[] {
					DigitalInputModeParameter.States.TagHoppingInput,
					DigitalInputModeParameter.States.TemperatureStrainInput,
				},
				"Uxxx.DigitalInput.TagHoppingOrTemperatureStrainInput"
			),
			new(new[] {
					DigitalInputModeParameter.States.GateInput,
					DigitalInputModeParameter.States.RegistrationTagInput,
					DigitalInputModeParameter.States.TagHoppingInput,
					DigitalInputModeParameter.States.TemperatureStrainInput,
				},
				"Uxxx.DigitalInput.AllInputs"
			),
		};

		private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

		public DigitalInputGroupViewModel(
				IDeviceModelManager deviceModelManager,
				IHelpTipServiceAllocator helpTipServiceAllocator)
			: base(deviceModelManager) {

			_helpTipServiceAllocator = helpTipServiceAllocator;
		}

		public override string DisplayName => GroupTitles.DigitalInput;
		public override int SortingIndex => 12;

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) {
			// Association depends only on the document type, not on whether the device model has
			// the mode parameter.
			return doc is InputOutputDoc1ViewModelBase || doc is InputOutputDoc2ViewModelBase;
		}

		protected override void InitializeDeviceGroupComponents() {
			UxxxDeviceModelBase deviceModel = DeviceModel;

			DeviceGroupSectionViewModel section = AddSection(new DeviceGroupSectionViewModel("Mode"));

			DigitalInputModeParameter digitalInputModeParameter = deviceModel.GetParameter<DigitalInputModeParameter>();

			// OfType keeps only flags of the States type, so flags of any other type are dropped
			// instead of causing a cast failure.
			DigitalInputModeParameter.States[] digitalInputModesStates = digitalInputModeParameter
				.EnumDeviceStates()
				.Select(x => x.Flag)
				.OfType<DigitalInputModeParameter.States>()
				.ToArray();

			// FirstOrDefault gives null when no entry matches, and the null-conditional access
			// then yields a null help id instead of throwing.
			string helpId = DigitalInputModeHelpIdByStates
				.FirstOrDefault(tuple => tuple.Item1.HasEqualItems(digitalInputModesStates))
				?.Item2;

			// If no entry matched, the section gets no help tip, but the radio buttons are still
			// added below.
			if (!string.IsNullOrEmpty(helpId)) {
				_helpTipServiceAllocator.Assign(section, helpId);
			}

			// The radio buttons are bound to the same parameter whose states chose the help tip.
			var radioButtonsViewModel = new DeviceGroupRadioButtonsViewModel(digitalInputModeParameter);
			section.AddComponent(radioButtonsViewModel);
		}
	}
}
