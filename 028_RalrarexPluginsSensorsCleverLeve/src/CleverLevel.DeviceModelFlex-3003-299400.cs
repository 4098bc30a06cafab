/*
 * Builds the device model for the order code 299400 variant on the same LxFS base, with a
 * constructor that only forwards its dependencies. Its AttachParameters override adds an LED power
 * indication parameter and three production date parts, each bound to its own variable id. It then
 * adds a calculated date parameter that draws on those three parts as sources.
 */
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
/// Device Model for CleverLevel Flex-3003 order code 299400
/// </summary>
public sealed class CleverLevelFlexDeviceModel3003 : CleverLevelFlexDeviceModelLxFSBase
{
    /// <inheritdoc cref="CleverLevelFlexDeviceModelLxFSBase.CleverLevelFlexDeviceModelLxFSBase(ISensor, IVariableSyncManager, IDeviceCommandFactory, IBuilderContainer, IFlexParameterValueChangeHandlerFactory, IFlexFactoryResetStrategyFactory)" />
    public CleverLevelFlexDeviceModel3003(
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
        // Base parameters are attached first, and this variant adds its own on top of them.
        base.AttachParameters();

        // Attached with its default configuration, since no builder calls follow.
        AttachParameter<LedPowerIndicationParameter>();

        // Each date part reads a separate variable, so year, month and day arrive as three
        // separate values.
        AttachParameter<ProductionDateYearParameter>()
            .WithVariableId("ProductionYear");
        AttachParameter<ProductionDateMonthParameter>()
            .WithVariableId("ProductionMonth");
        AttachParameter<ProductionDateDayParameter>()
            .WithVariableId("ProductionDay");
        // The calculated date lists the year, month and day parameters as its sources, and they
        // are attached just above, so they are already registered when this parameter names them.
        AttachParameter<ProductionDateCalculatedParameter>()
            .WithSourceParameter<ProductionDateYearParameter>()
            .WithSourceParameter<ProductionDateMonthParameter>()
            .WithSourceParameter<ProductionDateDayParameter>();
    }
}
