/*
 * Provides the shared base for Flex PTxx models. It reports a fixed measurement range of -50 to
 * 250 °C, attaches the temperature unit parameters, two reset commands and the temperature and
 * output current signals. It also supplies a parameter change handler that pauses cyclic updates
 * while a batch write runs. The constructor that takes a reset strategy factory builds a strategy
 * bound to the sensor's sync engine, and the other leaves it null. The change handler exists only
 * after CreateParameterValueChangeHandler has run, and until then ResetPendingChanges does
 * nothing.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.MeasurementValues;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.PropertyProviding;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Conversion;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.PTxx.Commands;
using Ralrarex.Plugins.Sensors.PTxx.Parameters;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Plugins.Sensors.PTxx;

public class PTxxFlexDeviceModelBase : PTxxDeviceModelBase
{
    /// <summary>
    /// Null when the model was built through the constructor without a reset strategy factory.
    /// </summary>
    private readonly IFactoryResetStrategy _factoryResetStrategy;
    private readonly IFlexParameterValueChangeHandlerFactory _flexParameterValueChangeHandlerFactory;

    /// <summary>
    /// Both limits are in Celsius and are returned unchanged by the range methods, whatever unit is
    /// selected.
    /// </summary>
    internal const float TemperatureMinCelsius = -50F;
    internal const float TemperatureMaxCelsius = 250F;

    /// <summary>
    /// Set only in CreateParameterValueChangeHandler and kept so pending changes can later be
    /// reverted.
    /// </summary>
    private IDeferredParameterValueChangeHandler _flexParameterValueChangeHandler;

    public PTxxFlexDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer,
        IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory,
        IFlexFactoryResetStrategyFactory factoryResetStrategyFactory) : base(sensor, variableSyncManager,
        deviceCommandFactory, builderContainer)
    {
        _flexParameterValueChangeHandlerFactory = flexParameterValueChangeHandlerFactory;
        // The cast yields null for a sensor that is not an IFlexSensor, and that null is passed on
        // to the factory as is.
        _factoryResetStrategy = factoryResetStrategyFactory.Create(sensor as IFlexSensor,
            variableSyncManager.GetSyncEngine(sensor), this);
    }

    public PTxxFlexDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer,
        IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory) : base(sensor,
        variableSyncManager, deviceCommandFactory, builderContainer)
    {
        _flexParameterValueChangeHandlerFactory = flexParameterValueChangeHandlerFactory;
    }

    public override float GetMeasurementRangeMin()
    {
        return TemperatureMinCelsius;
    }

    public override float GetMeasurementRangeMax()
    {
        return TemperatureMaxCelsius;
    }

    /// <summary>
    /// Completes at once without doing anything when no reset strategy was created.
    /// </summary>
    public async Task PerformFactoryReset(StringProgress progress, IBasicResetCommand resetCommand)
    {
        if (_factoryResetStrategy is not null)
        {
            await _factoryResetStrategy.PerformFactoryReset(progress, resetCommand);
        }
    }

    /// <summary>
    /// Completes at once without doing anything if the change handler has not been created yet.
    /// </summary>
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
        // The hooks stop cyclic updates when a batch write begins and start them again when it
        // finishes.
        BatchWriteProcessHooks hooks = new BatchWriteProcessHooks();
        hooks.AddInitializationAction(StopCyclicUpdate);
        hooks.AddFinishingAction(StartCyclicUpdate);
        // The handler is stored before it is returned, so the instance the base uses is the same
        // one ResetPendingChanges reverts.
        _flexParameterValueChangeHandler = _flexParameterValueChangeHandlerFactory.Create(sensor as IFlexSensor,
            syncEngine, hooks);
        return _flexParameterValueChangeHandler;
    }

    /// <summary>
    /// The temperature unit gives the temperature signal, the set points and the calibration
    /// values their unit, so it is attached with the model's parameters. Its codes are those of the
    /// Flex temperature transmitters on ConfigBus (the Flex temperature plugin's unit), °C while the
    /// value is unread or matches none; the model's converters convert the values, so each unit
    /// brings factor 1, offset 0 and no limits.
    /// </summary>
    protected override void AttachParameters()
    {
        AttachParameter<TemperatureUnitPropertyProvidingParameter>()
            .WithState(new DeviceStateWithProperties(13, Unit.Celsius, 1, 0, null))
            .WithState(new DeviceStateWithProperties(14, Unit.Fahrenheit, 1, 0, null))
            .WithState(new DeviceStateWithProperties(29, Unit.Kelvin, 1, 0, null))
            .WithDefaultState(13);
        // The unit selection the groups and converters read: the same variable and codes.
        AttachParameter<UnitSelectionStateParameter>().WithVariableId("V_UnitTemperature").WithSubIndex(273)
            .WithState(13, Unit.Celsius).WithState(14, Unit.Fahrenheit).WithState(29, Unit.Kelvin)
            .WithDefaultState(13);
        // Runs after the unit parameters are attached, so they precede every parameter the base
        // attaches.
        base.AttachParameters();
    }

    protected override void AttachCommands()
    {
        // Both reset commands are attached ahead of the base model's commands.
        AttachCommand<FactoryResetCommand>();
        AttachCommand<UserCalibrationResetCommand>();
        base.AttachCommands();
    }

    protected override void AttachSignals()
    {
        // Only the temperature signal is unit-converted; the current signal below has no
        // converter.
        AttachSignal<MeasurementValueSignal>().WithId("Temperature")
            .WithUnitProvidingParameter<TemperatureUnitPropertyProvidingParameter>()
            .WithParameterBasedConverter(new TemperatureUnitBasedDoubleConverter());

        AttachSignal<OutputCurrentSignal>().WithId("Current");

        base.AttachSignals();
    }
}
