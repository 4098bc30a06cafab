/*
 * Provides a group with two text boxes that edit the device model's minimum on time and minimum
 * off time. It appears for every document derived from SscDocViewModelBase and has sorting index
 * 0, so it is ordered before groups with higher indexes.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.HOGxxx.GroupComponents;
using Ralrarex.Plugins.Sensors.HOGxxx.Help;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane
{
    public class TimeSettingsGroupViewModel : SscConfigurationGroupBaseViewModel<HOGxxxDeviceModelBase>
    {
        public TimeSettingsGroupViewModel(
            IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator
        ) : base(deviceModelManager, helpTipServiceAllocator)
        {
            helpTipServiceAllocator.Assign(this, HelpIds.TimeSettings);
        }

        public override string DisplayName => GroupTitles.TimeSettings;
        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is SscDocViewModelBase;

        protected override void InitializeDeviceGroupComponents()
        {
            // Both parameters are looked up by interface type on the model when the components are
            // built.
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMinimumOnTimeParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMinimumOffTimeParameter>()));
        }
    }
}
