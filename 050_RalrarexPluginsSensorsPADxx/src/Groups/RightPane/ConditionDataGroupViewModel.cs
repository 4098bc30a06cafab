/*
 * Defines a right-pane group for PADxx device documents that shows one row bound to the
 * device-state parameter of the document's device model. The base class supplies DeviceModel,
 * which the component setup below reads.
 */
using Caliburn.Micro;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Variable;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.PADxx.SpecificParameters;

namespace Ralrarex.Plugins.Sensors.PADxx.Groups.RightPane
{
    public class ConditionDataGroupViewModel : DeviceGroupBaseViewModel<IPADxxDeviceModel>
    {
        public ConditionDataGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) { }
        public override string DisplayName => TitleTemplates.GroupTitles.ConditionData;
        /// <summary>
        /// Index 2 orders this group relative to the States group, which uses 1, on the same
        /// alternative pane.
        /// </summary>
        public override int SortingIndex => 2;
        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Only the document's type decides here; the item argument is ignored, so every item
            // shown in a PADxx device document gets this group.
            return doc is DeviceDocBaseViewModel<IPADxxDeviceModel>;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<IDeviceStateParameter>(), true));
        }
    }
}
