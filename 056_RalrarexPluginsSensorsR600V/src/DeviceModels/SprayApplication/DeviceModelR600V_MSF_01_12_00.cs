/*
 * Defines a later ground/canopy spray R600V model variant. It yields the address and baud-rate
 * additions and attaches four error code and error info signals after the base signals. After the
 * base parameters it attaches distance limits, sensitivity, output and detection mappings, LED
 * display mode, and separate ground and canopy filter modes.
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
using Ralrarex.Plugins.Sensors.R600V.Parameters.Led;
using Ralrarex.Plugins.Sensors.R600V.Signals;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels.SprayApplication;

public class DeviceModelR600V_MSF_01_12_00 : DeviceModelR600VGroundCanopyBase
{
    public DeviceModelR600V_MSF_01_12_00(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) :
        base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        yield return new AddressAddition();
        yield return new BaudRateAddition();
    }

    protected override void AttachSignals()
    {
        base.AttachSignals();
        // Reversible and irreversible errors each get a code signal and an info signal, attached
        // in that order.
        AttachSignal<ReversibleErrorCodeSignal>();
        AttachSignal<ReversibleErrorInfoSignal>();
        AttachSignal<IrreversibleErrorCodeSignal>();
        AttachSignal<IrreversibleErrorInfoSignal>();
    }

    protected override void AttachParameters()
    {
        base.AttachParameters();
        // The maximum distance is limited to 0.2 through 6, and the minimum distance below is
        // limited to 0 through 6.
        AttachParameter<MaxDistanceParameter>()
            ?.WithMaxLimit(6)
            .WithMinLimit(0.2);
        AttachParameter<MinDistanceParameter>()
            ?.WithMaxLimit(6)
            .WithMinLimit(0);
        AttachParameter<SensitivityParameter>();
        // Besides 0 (Off) and 1 (Standard), raw values 11 and 12 select the reversible and
        // irreversible error messages. Raw values 2 through 10 have no state here.
        AttachParameter<MainMessageOutputMode>()
            ?.WithOverwritingStates(
                new DeviceState(0L, MainMessageOutputMode.GeneralStates.Off),
                new DeviceState(1L, MainMessageOutputMode.GeneralStates.Standard),
                new DeviceState(11L, MainMessageOutputMode.States.ReversibleErrMsg),
                new DeviceState(12L, MainMessageOutputMode.States.IrreversibleErrMsg));
        // Raw 0 selects ground-crop detection and raw 1 selects calibration.
        AttachParameter<DetectionModeParameter>()
            ?.WithOverwritingStates(
                new DeviceState(0L, DetectionModeParameter.States.GroundCrop),
                new DeviceState(1L, DetectionModeParameter.States.Calibration));
        // These three parameters are attached without limits or state overrides.
        AttachParameter<LedDisplayModeParameter>();
        AttachParameter<FilterModeGroundParameter>();
        AttachParameter<FilterModeCanopyParameter>();
    }
}
