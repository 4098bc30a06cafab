/*
 * Right-pane group on the alternative pane that shows the live distance reading and the zero
 * position. It matches any OM60 device document. The distance display is its own view model, which
 * subscribes to the device signal itself. The zero position appears as a read-only numeric text
 * block.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Plugins.Sensors.OM60.Groups.RightPane.MeasurementValue;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.OM60.Groups.RightPane
{
    public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<OM60DeviceModelBase>
    {
        public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            helpTipServiceAllocator.Assign(this, "OM60.MeasurementDistanceAndZeroPosition");
        }

        /// <inheritdoc cref="IDeviceGroup.DisplayName" />
        public override string DisplayName => GroupTitles.Measurement;

        /// <inheritdoc cref="IDeviceGroup.SortingIndex" />
        public override int SortingIndex => 0;

        /// <inheritdoc cref="IRightPaneDocGroup.IsOnAlternativePane" />
        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Any document derived from DeviceDocBaseViewModel with the OM60 model base matches,
            // not just one specific document type.
            return doc is DeviceDocBaseViewModel<OM60DeviceModelBase>;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The whole device model is passed in, and MeasurementValueViewModel looks up the
            // distance signal itself.
            AddComponent(new MeasurementValueViewModel(DeviceModel));
            AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<ZeroPositionFloatParameter>()));
        }
    }
}
