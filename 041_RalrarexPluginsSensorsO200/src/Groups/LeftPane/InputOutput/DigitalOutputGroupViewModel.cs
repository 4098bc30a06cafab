/*
 * Builds the digital output group for input/output documents, but only for IO-Link sensors whose
 * device model has no second digital output circuit parameter attached. IsGroupAssociatedWith
 * looks up the item's device model through the same device model manager that is handed to the
 * base class. InitializeDeviceGroupComponents then adds up to three sections for the first output
 * (circuit, source selection and logic), each only when its parameter is attached. A model that
 * lacks all three parameters therefore gets an empty group.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;

namespace Ralrarex.Plugins.Sensors.O200.Groups.LeftPane.InputOutput
{
    public class DigitalOutputGroupViewModel : DeviceGroupBaseViewModel<O200DeviceModelBase>
    {
        /// <summary>
        /// Held here so IsGroupAssociatedWith can find an item's device model before this group is
        /// built for it.
        /// </summary>
        private readonly IDeviceModelManager _deviceModelManager;

        public DigitalOutputGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            _deviceModelManager = deviceModelManager;
        }

        [Localizable(false)]
        public override string DisplayName => GroupTitles.DigitalOutput;

        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // A wrong document type or a null item rejects the group before any lookup is done.
            if (!(doc is InputOutputDocViewModelBase) || item is null) return false;

            // Items that are not IIoLinkSensor, and sensors whose looked-up model is not a
            // DeviceModelBase (a null result included), fall through to false.
            if (item.ItemModel is IIoLinkSensor ioLinkSensor)
            {
                // Example: a model with DigitalOutput2CircuitParameter attached returns false
                // here, so such a device is not offered this group.
                if (_deviceModelManager.GetDeviceModelFor(ioLinkSensor) is DeviceModelBase deviceModel)
                    return !deviceModel.IsParameterAttached<DigitalOutput2CircuitParameter>();
            }

            return false;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Each section is guarded by IsParameterAttached, so GetParameter is only called for
            // parameters the model carries.
            if (DeviceModel.IsParameterAttached<DigitalOutput1CircuitParameter>())
            {
                var circuitSection = AddSection(new DeviceGroupSectionViewModel("Circuit"));

                var digitalOutput1Circuit = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<DigitalOutput1CircuitParameter>());
                circuitSection.AddComponent(digitalOutput1Circuit);
            }

            // Source selection is added after the circuit section when both apply, and it may
            // appear on its own when no circuit parameter is attached.
            if (DeviceModel.IsParameterAttached<DigitalOutput1SourceParameter>())
            {
                var sourceSection = AddSection(new DeviceGroupSectionViewModel("Source selection"));

                var digitalOutput1Source = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<DigitalOutput1SourceParameter>());
                sourceSection.AddComponent(digitalOutput1Source);
            }

            if (DeviceModel.IsParameterAttached<DigitalOutput1LogicParameter>())
            {
                var logicSection = AddSection(new DeviceGroupSectionViewModel("Logic"));

                var digitalOutput1Logic = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<DigitalOutput1LogicParameter>());
                logicSection.AddComponent(digitalOutput1Logic);
            }
        }
    }
}
