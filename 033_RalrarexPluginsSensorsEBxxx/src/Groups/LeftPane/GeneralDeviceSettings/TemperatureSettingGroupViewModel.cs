/*
 * Left-pane group that shows editable minimum and maximum temperature setting parameters, sorted
 * at index 10 and attached only to encoder docs, with its help tip assigned at construction.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Help;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.GeneralDeviceSettings
{
    public class TemperatureSettingGroupViewModel : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
    {
        public TemperatureSettingGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            // The help tip is bound to this group as soon as it is built, before any components
            // exist.
            helpTipServiceAllocator.Assign(this, HelpIds.EncoderTemperaturSettings);
        }

        public override string DisplayName => GroupTitles.TemperatureSettings;

        public override int SortingIndex
        {
            get { return 10; }
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is ignored; only the doc type decides, so the group appears for
            // every doc derived from EncoderDocViewModelBase.
            return doc is EncoderDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Minimum is added before maximum, which fixes their display order.
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<MinTemperatureSettingsParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<MaxTemperatureSettingsParameter>()));
        }
    }
}
