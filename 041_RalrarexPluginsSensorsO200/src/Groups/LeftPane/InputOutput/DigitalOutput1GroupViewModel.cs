/*
 * Builds the left-pane group that shows the first digital output's settings on input/output
 * documents. IsGroupAssociatedWith decides whether the group fits an item and document pair, using
 * the device model manager to find the model behind an IO-Link sensor.
 * InitializeDeviceGroupComponents reads the group's DeviceModel and adds one titled section per
 * attached output parameter. Each section holds a radio-button component bound to that parameter,
 * in the order Circuit, Source Selection, Logic.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
namespace Ralrarex.Plugins.Sensors.O200.Groups.LeftPane.InputOutput
{
    using Ralrarex.Common.Devices.IoLink;
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput;
    using Ralrarex.Common.SensorPlugin.TitleTemplates;
    using Ralrarex.Plugins.Sensors.O200.Docs.Bases;
    using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

    /// <summary>
    /// Represents the figure out the <strong>IIIErrorBit1</strong> group parameter group.
    /// </summary>
    public class DigitalOutput1GroupViewModel : DeviceGroupBaseViewModel<O200DeviceModelBase>
    {
        /// <summary>
        /// Kept so IsGroupAssociatedWith can look up the device model for a sensor item. It is the
        /// same manager handed to the base constructor.
        /// </summary>
        private readonly IDeviceModelManager _deviceModelManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="DigitalOutput1GroupViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">A collection of all currently associated <see cref="IDeviceModel"/>s.</param>
        public DigitalOutput1GroupViewModel(IDeviceModelManager deviceModelManager) :
            base(deviceModelManager) =>
            _deviceModelManager = deviceModelManager;

        /// <inheritdoc/>
        public override string DisplayName => GroupTitles.DigitalOutput1;

        /// <inheritdoc/>
        public override int SortingIndex => 0;

        /// <inheritdoc/>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Rejects any document that is not an input/output document, and a null item, before
            // item is dereferenced below.
            if (!(doc is InputOutputDocViewModelBase) || item == null)
            {
                return false;
            }

            // Only IO-Link sensor items can match. Any other item model falls through to the final
            // false.
            if (item.ItemModel is IIoLinkSensor ioLinkSensor)
            {
                // If the manager's result is not a DeviceModelBase, the pattern fails and the
                // group is not associated. Otherwise the answer is whether the circuit parameter
                // named here is attached.
                return _deviceModelManager.GetDeviceModelFor(ioLinkSensor) is DeviceModelBase deviceModel &&
                       deviceModel.IsParameterAttached<DigitalOutput2CircuitParameter>();
            }

            return false;
        }

        /// <inheritdoc/>
        protected override void InitializeDeviceGroupComponents()
        {
            // The three blocks are independent, so a device gets zero to three sections. For
            // example, a model with only the circuit and logic parameters shows Circuit and then
            // Logic, with no Source Selection.
            if (DeviceModel.IsParameterAttached<DigitalOutput1CircuitParameter>())
            {
                // AddSection's return value is the section that receives the radio buttons bound
                // to the circuit parameter.
                var digitalOutput1SignConversation = AddSection(new DeviceGroupSectionViewModel("Circuit"));
                var digitalOutput1RadioButtonsComponent = new DeviceGroupRadioButtonsViewModel(
                    DeviceModel.GetParameter<DigitalOutput1CircuitParameter>());
                digitalOutput1SignConversation.AddComponent(digitalOutput1RadioButtonsComponent);
            }

            if (DeviceModel.IsParameterAttached<DigitalOutput1SourceParameter>())
            {
                var digitalOutput1Source = AddSection(new DeviceGroupSectionViewModel("Source Selection"));
                var digitalOutput1SourceComponent = new DeviceGroupRadioButtonsViewModel(
                    DeviceModel.GetParameter<DigitalOutput1SourceParameter>());
                digitalOutput1Source.AddComponent(digitalOutput1SourceComponent);
            }

            if (DeviceModel.IsParameterAttached<DigitalOutput1LogicParameter>())
            {
                var digitalOutput1Logic = AddSection(new DeviceGroupSectionViewModel("Logic"));
                var digitalOutput1LogicComponent = new DeviceGroupRadioButtonsViewModel(
                    DeviceModel.GetParameter<DigitalOutput1LogicParameter>());
                digitalOutput1Logic.AddComponent(digitalOutput1LogicComponent);
            }
        }
    }
}
