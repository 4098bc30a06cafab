/*
 * Builds the device model for the order code 299200 variant by extending the shared LxFS base
 * model. The constructor only forwards its six dependencies to the base. The AttachParameters
 * override first lets the base attach its parameters. It then adds the output polarity and output
 * circuit parameters, each with this model's own table of raw values to states, and finally four
 * trigger parameters.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

namespace Ralrarex.Plugins.Sensors.CleverLevel;

/// <summary>
/// Device Model for CleverLevel Flex-3001 order code 299200
/// </summary>
public sealed class CleverLevelFlexDeviceModel3001 : CleverLevelFlexDeviceModelLxFSBase
{
    /// <inheritdoc cref="CleverLevelFlexDeviceModelLxFSBase.CleverLevelFlexDeviceModelLxFSBase(ISensor, IVariableSyncManager, IDeviceCommandFactory, IBuilderContainer, IFlexParameterValueChangeHandlerFactory, IFlexFactoryResetStrategyFactory)" />
    public CleverLevelFlexDeviceModel3001(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer,
        IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory,
        IFlexFactoryResetStrategyFactory factoryResetStrategyFactory)
        : base(
            sensor,
            variableSyncManager,
            deviceCommandFactory,
            builderContainer,
            flexParameterValueChangeHandlerFactory,
            factoryResetStrategyFactory)
    {
    }

    /// <inheritdoc />
    protected override void AttachParameters()
    {
        // The base attaches its parameters first, and everything below is added on top of that set
        // for this variant only.
        base.AttachParameters();

        // Raw device values map to polarity states as 0 for Auto, 1 for normally open and 2 for
        // normally closed, so a device reading of 2 shows as NormallyClosed.
        AttachParameter<OutputPolarityParameter>()
            .WithOverwritingStates(new List<DeviceState>
            {
                new DeviceState(
                    0L,
                    OutputPolarityParameter.States.Auto),
                new DeviceState(
                    1L,
                    OutputPolarityParameter.States.NormallyOpen),
                new DeviceState(
                    2L,
                    OutputPolarityParameter.States.NormallyClosed)
            });

        // Gives the circuit parameter this model's variable id and title and its own three-entry
        // state table, in which raw 2 means the output is deactivated rather than a third circuit
        // type.
        AttachParameter<DigitalOutput1CircuitParameter>()
            .WithVariableId("Output Type")
            .WithTitle("Output type")
            .WithOverwritingStates(new List<DeviceState>
            {
                new DeviceState(0L, DigitalOutput1CircuitParameter.States.Type1),
                new DeviceState(1L, DigitalOutput1CircuitParameter.States.Type2),
                new DeviceState(2L, DigitalOutput1CircuitParameter.States.Deactivated)
            });

        // Trigger level and hysteresis are attached in both raw and scaled forms, each as a
        // separate parameter, and each keeps its default configuration because no builder calls
        // follow.
        AttachParameter<TriggerLevelParameter>();
        AttachParameter<TriggerHysteresisParameter>();
        AttachParameter<TriggerLevelScaledParameter>();
        AttachParameter<TriggerHysteresisScaledParameter>();
    }
}
