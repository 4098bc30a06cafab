/*
 * Builds the left-pane "Output 1" group, which appears only for Output 1 documents. It has a pin
 * function combo box, two temperature set points and two flow set points, and a polarity radio box
 * in its own section. The set point boxes show or hide according to the pin function state, so
 * only the pair matching the selected function is visible. Components are added in a fixed order,
 * with an empty section placed before the polarity section.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1.Flow;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1.Temperature;
using Ralrarex.Plugins.Sensors.PF20x.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.PF20x.Groups.LeftPane.Output
{
	public class Output1GroupViewModel : DeviceGroupBaseViewModel<IPF20xDeviceModel>
	{
		public Output1GroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
		{
		}

		public override string DisplayName => GroupTitles.Output1;
		public override int SortingIndex => 1;

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
		{
			return doc is Output1DocViewModelBase;
		}

		protected override void InitializeDeviceGroupComponents()
		{
			// The pin function parameter is kept in a local variable because it drives both
			// visibility conditions below, as well as its own combo box.
			IOutput1PinFunctionParameter pinFunctionParameter = DeviceModel.GetParameter<IOutput1PinFunctionParameter>();
			AddComponent(new DeviceGroupTextAndComboBoxViewModel(pinFunctionParameter));

			// The set point components returned by AddComponent are kept so visibility conditions
			// can be attached to them after they have been added.
			DeviceGroupTextAndTextBoxViewModel setPoint1TemperatureComponent = AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutput1TemperatureSetPoint1Parameter>()));
			DeviceGroupTextAndTextBoxViewModel setPoint2TemperatureComponent = AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutput1TemperatureSetPoint2Parameter>()));
			// One condition object is shared by both temperature set points. Both are visible only
			// while the pin function is in the Temperature state, so they show and hide together.
			StateVisibilityCondition temperatureFunctionVisibilityCondition = new StateVisibilityCondition(pinFunctionParameter, OutputPinFunctionParameterBase.States.Temperature);
			setPoint1TemperatureComponent.AddVisibilityCondition(temperatureFunctionVisibilityCondition);
			setPoint2TemperatureComponent.AddVisibilityCondition(temperatureFunctionVisibilityCondition);

			DeviceGroupTextAndTextBoxViewModel setPoint1FlowComponent = AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutput1FlowSetPoint1Parameter>()));
			DeviceGroupTextAndTextBoxViewModel setPoint2FlowComponent = AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutput1FlowSetPoint2Parameter>()));
			// The flow pair works the same way, keyed to the Flow state, so the temperature and
			// flow set point pairs are never visible together.
			StateVisibilityCondition flowFunctionVisibilityCondition = new StateVisibilityCondition(pinFunctionParameter, OutputPinFunctionParameterBase.States.Flow);
			setPoint1FlowComponent.AddVisibilityCondition(flowFunctionVisibilityCondition);
			setPoint2FlowComponent.AddVisibilityCondition(flowFunctionVisibilityCondition);

			// The empty section sits ahead of the polarity section, separating it from the set
			// point boxes above.
			AddSection(new DeviceGroupEmptySectionViewModel());
			DeviceGroupSectionViewModel polaritySection = AddSection(new DeviceGroupSectionViewModel("Polarity"));
			polaritySection.AddComponent(new DeviceGroupRadioBoxViewModel(DeviceModel.GetParameter<IOutput1PolarityParameter>()));
		}
	}
}
