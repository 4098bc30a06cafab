/*
 * Builds a single digital output group for devices whose model has no IDigitalOutput2Addition. It
 * always adds a "Circuit" section and a "Source selection" section. Each holds radio buttons bound
 * to the output 1 circuit or source parameter, taken from the Parameters.Implementations
 * namespace. IsGroupAssociatedWith accepts only InputOutputDocViewModelBase documents and resolves
 * the sensor's device model through the stored IDeviceModelManager. It then negates the addition
 * check, which is what decides when this group appears.
 */
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;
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
    /// The generic base binds this group to UxxxDeviceModelBase device models.
    /// </summary>
    public class DigitalOutputGroupViewModel : DeviceGroupBaseViewModel<UxxxDeviceModelBase>
    {
        #region Fields
        /// <summary>
        /// Used only by IsGroupAssociatedWith to map a sensor to its device model.
        /// </summary>
        private readonly IDeviceModelManager _deviceModelManager;
        #endregion

        #region Constructors
        /// <summary>
        /// Unlike the numbered output groups, this constructor takes no help-tip allocator.
        /// </summary>
        public DigitalOutputGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            _deviceModelManager = deviceModelManager;
        }
        #endregion

        #region Non-public overrides
        protected override void InitializeDeviceGroupComponents()
        {
            // DeviceModel is read once into a local and used for both parameter lookups.
            var localDeviceModel = DeviceModel;

            // Neither section is guarded by IsParameterAttached, so any device model this group
            // serves must provide both parameters. What GetParameter does when one is missing
            // depends on the device model.
            var modeSection = AddSection(new DeviceGroupSectionViewModel("Circuit"));
            var ioMode = new DeviceGroupRadioButtonsViewModel(localDeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1.DigitalOutput1CircuitParameter>());
            modeSection.AddComponent(ioMode);

            // Always added second, after "Circuit".
            var sourceSection = AddSection(new DeviceGroupSectionViewModel("Source selection"));
            var sourceType = new DeviceGroupRadioButtonsViewModel(localDeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1.DigitalOutput1SourceParameter>());
            sourceSection.AddComponent(sourceType);
        }
        #endregion

        #region Public overrides
        public override string DisplayName => GroupTitles.DigitalOutput;
        /// <summary>
        /// Set to 11, compared with 0 and 1 in the numbered digital output groups.
        /// </summary>
        public override int SortingIndex => 11;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Returns false for a null item or another document type before item.ItemModel is
            // touched.
            if (!(doc is Docs.Bases.InputOutput.InputOutputDocViewModelBase) || item == null)
                return false;

            if (item.ItemModel is IIoLinkSensor sensor)
            {
                if (_deviceModelManager.GetDeviceModelFor(sensor) is DeviceModelBase deviceModel)
                {
                    // The check is negated, so a model without IDigitalOutput2Addition gives true.
                    // A non-IO-Link item or an unresolved model still reaches the final false.
                    return !deviceModel.HasAddition<Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces.IDigitalOutput2Addition>();
                }
            }
            return false;
        }
        #endregion
    }
}
