/*
 * Left-pane group titled Volume Calculation Settings, shown beside every document derived from
 * FlowSpeedAndTemperatureDocViewModelBase. It offers text boxes for the PF20x device model's
 * virtual pipe diameter and virtual insertion depth parameters. At construction it registers a
 * help tip under the VolumeCalculationSettings id.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Flow;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.Sensors.PF20x.Help;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.PF20x.Groups.LeftPane.DeviceTemperature
{
    public class FlowSpeedSettingsGroupViewModel : DeviceGroupBaseViewModel<IPF20xDeviceModel>
    {
        public FlowSpeedSettingsGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) 
            : base(deviceModelManager)
        {
            helpTipServiceAllocator.Assign(this, HelpIds.VolumeCalculationSettings);
        }

        public override string DisplayName => "Volume Calculation Settings";
        public override int SortingIndex => 10;

        /// <summary>
        /// The type test matches any subclass of the flow speed and temperature base; the item
        /// argument is not used.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Docs.Bases.FlowSpeedAndTemperatureDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The explicit casts throw InvalidCastException if a fetched parameter is not an
            // INumericParameter. Components are added in order: diameter first, then insertion
            // depth.
            AddComponent(new DeviceGroupTextAndTextBoxViewModel((INumericParameter)DeviceModel.GetParameter<VirtualPipeDiameterParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel((INumericParameter)DeviceModel.GetParameter<VirtualInsertionDepthParameter>()));
        }
    }
}
