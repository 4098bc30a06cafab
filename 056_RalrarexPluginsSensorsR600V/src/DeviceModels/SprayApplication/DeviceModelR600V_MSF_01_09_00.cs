/*
 * Defines a ground/canopy spray R600V model variant by extending the ground/canopy base. It yields
 * the address and baud-rate additions, attaches status after the base signals, and attaches
 * parameters after the base ones. Those parameters carry distance limits and raw-value-to-state
 * mappings for detection mode and main message output.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Addition;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Can;
using Ralrarex.Plugins.Sensors.R600V.Signals;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels.SprayApplication;

public class DeviceModelR600V_MSF_01_09_00 : DeviceModelR600VGroundCanopyBase
{
    public DeviceModelR600V_MSF_01_09_00(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) :
        base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    protected override void AttachSignals()
    {
        base.AttachSignals();
        // Only the status signal is added on top of the base signals here.
        AttachSignal<StatusSignal>();
    }

    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        yield return new AddressAddition();
        yield return new BaudRateAddition();
    }

    protected override void AttachParameters()
    {
        base.AttachParameters();
        // The maximum distance must lie between 0.2 and 6. The ?. skips the limits when
        // AttachParameter returns null.
        AttachParameter<MaxDistanceParameter>()
            ?.WithMaxLimit(6)
            .WithMinLimit(0.2);
        // The minimum distance is allowed down to 0, while the maximum distance stops at 0.2.
        AttachParameter<MinDistanceParameter>()
            ?.WithMaxLimit(6)
            .WithMinLimit(0);
        AttachParameter<SensitivityParameter>();
        // Raw 0 selects ground-crop detection and raw 1 selects calibration.
        AttachParameter<DetectionModeParameter>()
            ?.WithOverwritingStates(
                new DeviceState(0L, DetectionModeParameter.States.GroundCrop),
                new DeviceState(1L, DetectionModeParameter.States.Calibration));
        // This variant maps raw 1 to the general On state rather than Standard.
        AttachParameter<MainMessageOutputMode>()
            ?.WithOverwritingStates(
                new DeviceState(0L, MainMessageOutputMode.GeneralStates.Off),
                new DeviceState(1L, MainMessageOutputMode.GeneralStates.On));
    }
}
