/*
 * Shows the device firmware version and a magnet-absence indicator on the alternative pane. The
 * group applies to EAMxxx device documents and safety diagnosis documents. It is offered only when
 * the sensor's model has at least one of those two parameters. Initialization repeats the same
 * HasParameter checks, so it adds a component only for a parameter the model actually has.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Devices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EAMxxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Caliburn.Micro;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ralrarex.Plugins.Sensors.EAMxxx.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Groups.RightPane
{
    public class DeviceInformationGroupViewModel : DeviceGroupBaseViewModel<IEAMxxxDeviceModelBase>
    {
        private readonly IDeviceModelManager _deviceModelManager;

        public DeviceInformationGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            _deviceModelManager = deviceModelManager;
        }

        public override string DisplayName => GroupTitles.ConditionData;

        public override int SortingIndex => 1;

        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Matches any document whose type is or derives from
            // DeviceDocBaseViewModel<IEAMxxxDeviceModelBase>, plus SafetyDiagnosisDocViewModel.
            if (!(doc is DeviceDocBaseViewModel<IEAMxxxDeviceModelBase> || doc is SafetyDiagnosisDocViewModel))
                return false;

            if (item.ItemModel is ISensor sensor)
            {
                var deviceModel = _deviceModelManager.GetDeviceModelFor(sensor);
                // Either parameter is enough. A model with neither would leave the group empty, so
                // false is returned.
                return deviceModel.HasParameter<DeviceFirmwareVersionParameter>() || deviceModel.HasParameter<MagnetAbsenseParameter>();
            }
            return false;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // A model with only one of the two parameters gets exactly one component.
            if (DeviceModel.HasParameter<DeviceFirmwareVersionParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<DeviceFirmwareVersionParameter>()));
            }

            if (DeviceModel.HasParameter<MagnetAbsenseParameter>())
            {
                // Magnet absence uses an indicator component rather than the numeric read-out used
                // for the firmware version.
                AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel(DeviceModel.GetParameter<MagnetAbsenseParameter>()));
            }
        }
    }
}
