/*
 * Declares the Measurement group for OF10 device documents, placed on the alternative pane at
 * sorting index 0. The device model manager goes to the base class. When the base initializes the
 * group's device components, the group adds one measurement-value component built from the current
 * device model.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Plugins.Sensors.OF10.Groups.RightPane.MeasurementValue;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.OF10.Groups.RightPane
{
    public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<OF10DeviceModelBase>
    {
        public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager) { }

        public override string DisplayName => GroupTitles.Measurement;

        public override int SortingIndex => 0;

        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// The item is ignored; only the document type decides, so any DeviceDocBaseViewModel of
        /// OF10DeviceModelBase gets this group.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
            doc is DeviceDocBaseViewModel<OF10DeviceModelBase>;

        /// <summary>
        /// The component receives whatever DeviceModel holds when the base runs this hook.
        /// </summary>
        protected override void InitializeDeviceGroupComponents() { AddComponent<MeasurementValueViewModel>(new MeasurementValueViewModel(DeviceModel)); }
    }
}
