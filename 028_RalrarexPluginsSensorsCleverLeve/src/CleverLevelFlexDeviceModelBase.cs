using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.MetaData;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.Services.BackgroundTasks;

namespace Ralrarex.Plugins.Sensors.CleverLevel;

/// <summary>
/// Base of the Flex models: edits are held back by the Flex value change handler until they are
/// written as a batch (cyclic updates stop meanwhile), and the factory reset runs through the reset
/// strategy the factory picks for the sensor.
/// </summary>
public abstract class CleverLevelFlexDeviceModelBase : CleverLevelDeviceModelBase
{
    /// <summary>
    /// Raw measurement values are in tenths: a raw 735 is 73.5.
    /// </summary>
    protected const double MeasurementValueScaleFactor = 0.1;

    private readonly IFlexFactoryResetStrategyFactory _factoryResetStrategyFactory;
    private readonly IVariableSyncManager _variableSyncManager;
    private readonly ISensor _sensor;
    private readonly IFlexParameterValueChangeHandlerFactory _flexParameterValueChangeHandlerFactory;
    private IDeferredParameterValueChangeHandler _flexParameterValueChangeHandler;

    // The models' flag for raising on a raw value that maps to no state is taken and not read: nothing reads it.
    protected CleverLevelFlexDeviceModelBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer,
        IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory,
        IFlexFactoryResetStrategyFactory factoryResetStrategyFactory,
        bool useExceptionsOnMappingErrors)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
        _flexParameterValueChangeHandlerFactory = flexParameterValueChangeHandlerFactory;
        _factoryResetStrategyFactory = factoryResetStrategyFactory;
        _variableSyncManager = variableSyncManager;
        _sensor = sensor;
    }

    /// <summary>
    /// The id of the variable the sensor's description flags as config-successful (the one the Flex
    /// batch write clears before and sets after a write), or null when the sensor has none.
    /// </summary>
    protected string ConfigSuccessfulVariableId => _sensor?.Variables
        .FirstOrDefault(x => x.Item.GetValue<ConfigSuccessfulVariableFlagMetaData, bool>())?.Id;

    public async Task PerformFactoryReset(StringProgress progress, IBasicResetCommand resetCommand)
    {
        // The strategy is picked when the reset runs (the factory refuses a FlexCom sensor it has
        // none for); a sensor for which the factory returns none is not reset.
        var factoryResetStrategy = _factoryResetStrategyFactory.Create(_sensor as IFlexSensor,
            _variableSyncManager.GetSyncEngine(_sensor), this);
        if (factoryResetStrategy is not null)
        {
            await factoryResetStrategy.PerformFactoryReset(progress, resetCommand);
        }
    }

    public async Task ResetPendingChanges()
    {
        if (_flexParameterValueChangeHandler is not null)
        {
            await _flexParameterValueChangeHandler.RevertPendingChanges();
        }
    }

    protected override IParameterValueChangeHandler CreateParameterValueChangeHandler(ISensor sensor,
        IVariableSyncEngine syncEngine)
    {
        var hooks = new BatchWriteProcessHooks();
        hooks.AddInitializationAction(StopCyclicUpdate);
        hooks.AddFinishingAction(StartCyclicUpdate);
        _flexParameterValueChangeHandler = _flexParameterValueChangeHandlerFactory.Create(sensor as IFlexSensor,
            syncEngine, hooks);
        return _flexParameterValueChangeHandler;
    }
}

/// <summary>
/// Flex model that also exposes a graph parameter of value type T.
/// </summary>
public abstract class CleverLevelFlexDeviceModelWithGraphBase<T> : CleverLevelFlexDeviceModelBase, IHaveGraphParameter<T>
{
    protected CleverLevelFlexDeviceModelWithGraphBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer,
        IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory,
        IFlexFactoryResetStrategyFactory factoryResetStrategyFactory,
        bool useExceptionsOnMappingErrors)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer,
            flexParameterValueChangeHandlerFactory, factoryResetStrategyFactory, useExceptionsOnMappingErrors)
    {
    }

    public IGraphParameter<T> GraphParameter => GetParameter<IGraphParameter<T>>();
}
