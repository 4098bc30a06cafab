/*
 * Builds the left-pane group for the second digital output, with radio buttons for the output 2
 * circuit and source parameters. Each section is created only when the device model has that
 * parameter attached. IsGroupAssociatedWith accepts only InputOutputDoc2ViewModelBase documents.
 * It then resolves the item's IO-Link sensor through the stored IDeviceModelManager and asks
 * whether that device model carries DigitalOutput2Addition. The parameters come from the base
 * class's DeviceModel, while DisplayName and SortingIndex set the group's title and order.
 */
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.LeftPane.InputOutput
{
    /// <summary>
    /// Bound to UxxxDeviceModelBase through the generic base, like the output 1 group.
    /// </summary>
    public class DigitalOutput2GroupViewModel : DeviceGroupBaseViewModel<UxxxDeviceModelBase>
    {
        #region Fields
        /// <summary>
        /// Needed only by IsGroupAssociatedWith; the base constructor receives the same instance.
        /// </summary>
        private readonly IDeviceModelManager _deviceModelManager;
        #endregion

        #region Constructors
        public DigitalOutput2GroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _deviceModelManager = deviceModelManager;
        }
        #endregion

        #region Non-public overrides
        protected override void InitializeDeviceGroupComponents()
        {
            // The circuit section is skipped entirely when its parameter is missing, leaving the
            // source section, if any, as the only one.
            if (DeviceModel.IsParameterAttached<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.DigitalOutput2CircuitParameter>())
            {
                // The component is added to the section returned by AddSection, not directly to
                // the group.
                var modeSection = AddSection(new DeviceGroupSectionViewModel("Circuit"));
                var ioMode = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.DigitalOutput2CircuitParameter>());
                modeSection.AddComponent(ioMode);
            }

            // This check is independent of the one above; with both parameters present the order
            // is "Circuit" and then "Source Selection".
            if (DeviceModel.IsParameterAttached<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.DigitalOutput2SourceParameter>())
            {
                var sourceSection = AddSection(new DeviceGroupSectionViewModel("Source Selection"));
                var sourceType = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.DigitalOutput2SourceParameter>());
                sourceSection.AddComponent(sourceType);
            }
        }
        #endregion

        #region Public overrides
        public override string DisplayName => GroupTitles.DigitalOutput2;
        /// <summary>
        /// Set to 1, one above the 0 used by the DigitalOutput1 group.
        /// </summary>
        public override int SortingIndex => 1;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // A null item or a document of another type gives false before the item's model is
            // read.
            if (!(doc is Docs.Bases.InputOutput.InputOutputDoc2ViewModelBase) || item == null)
                return false;

            // A non-IO-Link item model skips the lookup and ends in the final false.
            if (item.ItemModel is IIoLinkSensor sensor)
            {
                // A null result, or a model not derived from DeviceModelBase, also leads to false.
                if (_deviceModelManager.GetDeviceModelFor(sensor) is DeviceModelBase deviceModel)
                {
                    // True only for device models that have DigitalOutput2Addition.
                    return deviceModel.HasAddition<Plugins.Sensors.Uxxx.DeviceModelAdditions.DigitalOutput2Addition>();
                }
            }
            return false;
        }
        #endregion
    }
}
