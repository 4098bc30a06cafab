/*
 * Builds the "Filter Settings" group for any document deriving from the GCAxx DocViewModelBase.
 * When the group initializes, it checks the device model for a filter cut-off frequency parameter
 * and, if one exists, adds a labelled text box bound to it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.GCAxx.Docs;

using DocViewModelBase = Ralrarex.Plugins.Sensors.GCAxx.Docs.DocViewModelBase;

namespace Ralrarex.Plugins.Sensors.GCAxx.Groups
{
    public class FilterConfigurationViewModel : DeviceGroupBaseViewModel<GCAxxDeviceModelBase>
    {
        public FilterConfigurationViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => "Filter Settings";
        public override int SortingIndex { get; protected set; } = 10;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
            doc is DocViewModelBase;

        protected override void InitializeDeviceGroupComponents()
        {
            // If the device model lacks this parameter, no component is added and the group has no
            // entries.
            if (DeviceModel.HasParameter<FilterCutoffFrequencyParameter>())
            {
                AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel("Cut-off frequency",
                        DeviceModel.GetParameter<FilterCutoffFrequencyParameter>()));
            }
        }
    }
}
