/*
 * Defines a single-object R600V model variant on top of the single-object base. It supplies the
 * address and baud-rate additions, attaches parameters with range limits and raw-value-to-state
 * mappings, and attaches status and target-speed signals. Each override calls the base first and
 * then appends its own items.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Addition;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Can;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Output;
using Ralrarex.Plugins.Sensors.R600V.Signals;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels.SingleObject;

public class DeviceModelR600V_SOF_01_03_00 : DeviceModelR600VSingleObjectDeviceModel
{
    public DeviceModelR600V_SOF_01_03_00(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) :
        base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        // Additions are produced lazily, so nothing is created until the caller enumerates the
        // sequence, and they come out in yield order.
        yield return new AddressAddition();
        yield return new BaudRateAddition();
    }

    protected override void AttachParameters()
    {
        // Base parameters are attached before the variant-specific ones below.
        base.AttachParameters();
        // The null-conditional skips the entire builder chain when AttachParameter returns null.
        // Otherwise values are limited to 0.3 through 8.5, for example 9.0 falls outside the
        // range.
        AttachParameter<MaxDistanceParameter>()
            ?.WithMaxLimit(8.5)
            .WithMinLimit(0.3);
        AttachParameter<MinDistanceParameter>()
            ?.WithMaxLimit(8.5)
            .WithMinLimit(0.3);
        // Raw device values map to states: 0 is low, 1 is normal and 2 is high sensitivity.
        AttachParameter<SensitivityParameter>()
            ?.WithOverwritingStates(
                new DeviceState(0L, SensitivityParameter.States.LowSensitivity),
                new DeviceState(1L, SensitivityParameter.States.NormalSensitivity),
                new DeviceState(2L, SensitivityParameter.States.HighSensitivity))
            .WithUnit(Unit.Meter);
        // Only raw values 0 (Off) and 1 (Standard) are mapped for this variant's main message
        // output.
        AttachParameter<MainMessageOutputMode>()
            ?.WithOverwritingStates(
                new DeviceState(0L, MainMessageOutputMode.GeneralStates.Off),
                new DeviceState(1L, MainMessageOutputMode.GeneralStates.Standard));
        AttachParameter<SensitivityParameter>();
        AttachParameter<OutputFilterModeParameter>();
        AttachParameter<OutputFilterHistoryLengthParameter>();
        AttachParameter<OutputFilterCyclesParameter>();
        AttachParameter<OutputFilterConstantParameter>();
        AttachParameter<OutputDistanceSelectionParameter>();
        // The range 0 to 255 covers one unsigned byte, and the integer number format keeps the
        // value whole.
        AttachParameter<Pdu1DestinationAddressParameter>()
            ?.WithMaxLimit(255)
            .WithMinLimit(0)
            .WithNumberFormat(NumberFormat.Integer);
    }

    protected override void AttachSignals()
    {
        // Base signals are attached first, then status and target speed.
        base.AttachSignals();
        AttachSignal<StatusSignal>();
        AttachSignal<TargetSpeedSignal>();
    }
}
