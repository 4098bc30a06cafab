using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.InputOutput;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Visuals.UserControls.ViewModels;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.LeftPane.InputOutput
{
    /// <summary>
    /// Left-pane group for the first digital output. It appears on the first input/output doc, and
    /// its title depends on whether the device also has a second output.
    /// </summary>
    public class DigitalOutput1GroupViewModel : DeviceGroupBaseViewModel<OTxxxDeviceModelBase>
    {
        /// <summary>
        ///     Holds a device model manager.
        /// </summary>
        private readonly IDeviceModelManager _deviceModelManager;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DigitalOutput1GroupViewModel" /> class.
        /// </summary>
        /// <param name="deviceModelManager">A device model manager.</param>
        /// <param name="helpTipServiceAllocator">A help tip service allocator.</param>
        public DigitalOutput1GroupViewModel(IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            // Kept so the association check can look up the device model for the selected sensor.
            // The help tip allocator is accepted but not stored.
            _deviceModelManager = deviceModelManager;
        }

        /// <summary>
        ///     The Z-index for group sorting (appearance) within <see cref="IDocViewModel" />
        /// </summary>
        public override int SortingIndex => 1;

        /// <summary>
        ///     Determines if this <see cref="IGroupViewModel" /> should be attached to the <see cref="doc" />.
        /// </summary>
        /// <param name="item">A selected item viewmodel.</param>
        /// <param name="doc">A current active doc.</param>
        /// <returns>Is a doc associated with the group.</returns>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // This check has a side effect. DisplayName is set here, before the group is attached,
            // because the title depends on the selected sensor's device model.
            if (doc is InputOutput1DocViewModelBase)
            {
                // The cast assumes every item offered with an input/output 1 doc wraps an
                // IIoLinkSensor. Any other item type throws InvalidCastException.
                var ioLinkSensor = (IIoLinkSensor) item.ItemModel;
                var deviceModel = _deviceModelManager.GetDeviceModelFor(ioLinkSensor);
                // On a device with a second output, the title is numbered to tell the two outputs
                // apart. Otherwise it uses the plain title.
                DisplayName = deviceModel.HasDigitalOutput2()
                    ? GroupTitles.DigitalOutput1
                    : GroupTitles.DigitalOutput;
                return true;
            }

            return false;
        }

        /// <summary>
        ///     Initializes the group components.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            // Each section is added only when the device model has that parameter. On a model with
            // neither parameter, the group shows no sections.
            if (DeviceModel.IsParameterAttached<DigitalOutput1CircuitParameter>())
            {
                var circuitSection = AddSection(new DeviceGroupSectionViewModel("Circuit"));
                var circuitRadioButtonsVm =
                    new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<DigitalOutput1CircuitParameter>());
                circuitSection.AddComponent(circuitRadioButtonsVm);
            }

            if (DeviceModel.IsParameterAttached<DigitalOutput1SourceParameter>())
            {
                var sourceSection = AddSection(new DeviceGroupSectionViewModel("Source Selection"));
                var sourceRadioButtonsVm =
                    new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<DigitalOutput1SourceParameter>());
                sourceSection.AddComponent(sourceRadioButtonsVm);
            }
        }
    }
}
