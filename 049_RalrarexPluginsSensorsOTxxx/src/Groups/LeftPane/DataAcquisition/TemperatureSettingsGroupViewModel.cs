/*
 * Shows a "Temperature settings" group on data-acquisition documents. Only OT700 devices get
 * content: a "Unit selection" section holding radio buttons for the temperature unit parameter.
 * Other models leave the group empty.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.OTxxx.Parameter;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.LeftPane.DataAcquisition
{
    public class TemperatureSettingsGroupViewModel : DeviceGroupBaseViewModel<OTxxxDeviceModelBase>
    {
        public TemperatureSettingsGroupViewModel(IDeviceModelManager deviceModelManager, 
            IHelpTipServiceAllocator helpTipServiceAllocator) :

            base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.TemperatureSettings;

        public override int SortingIndex => 2;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DataAcquisitionDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // This type check is the only gate before the GetParameter call below, which runs
            // without a HasParameter check.
            if (!(DeviceModel is OT700DeviceModelBase))
            {
                return;
            }

            var unitSection = AddSection(new DeviceGroupSectionViewModel("Unit selection"));
            // The lookup uses the interface type ITemperatureUnitParameter rather than a concrete
            // parameter class, and the radio buttons are built from whatever parameter it returns.
            var radioButtons = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<ITemperatureUnitParameter>());
            unitSection.AddComponent(radioButtons);
        }
    }
}
