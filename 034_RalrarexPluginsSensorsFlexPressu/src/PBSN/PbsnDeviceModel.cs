/*
 * Builds the pressure sensor's device model on DeviceModelBase by adding a value-change handler, a
 * pressure signal, an auto-zero command and the full parameter set. Each Attach override calls its
 * base version first and then attaches the sensor-specific items. Value changes go through a
 * handler from the injected factory. Its batch-write hooks stop cyclic updates before a batch and
 * start them again afterwards, so periodic reads do not run during a group of writes.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Commands;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Signals;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN;

public class PbsnDeviceModel : DeviceModelBase
{
	/// <summary>
	/// Injected factory used only when the base class asks for a value-change handler.
	/// </summary>
	private readonly IFlexParameterValueChangeHandlerFactory _flexParameterValueChangeHandlerFactory;

	public PbsnDeviceModel(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer, IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory)
		: base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
	{
		_flexParameterValueChangeHandlerFactory = flexParameterValueChangeHandlerFactory;
	}

	protected override IParameterValueChangeHandler CreateParameterValueChangeHandler(ISensor sensor, IVariableSyncEngine syncEngine)
	{
		BatchWriteProcessHooks hooks = new BatchWriteProcessHooks();
		// Stopping is registered as an initialization action and restarting as a finishing action,
		// which brackets each batch write.
		hooks.AddInitializationAction(base.StopCyclicUpdate);
		hooks.AddFinishingAction(base.StartCyclicUpdate);
		// The sensor is cast with "as", so a sensor that is not an IFlexSensor reaches the factory
		// as null.
		return _flexParameterValueChangeHandlerFactory.Create(sensor as IFlexSensor, syncEngine, hooks);
	}

	protected override void AttachSignals()
	{
		base.AttachSignals();
		// The signal's factor comes from PressureSignalScalingFactorParameter, while its unit is
		// set in the signal's own builder.
		base.AttachSignal<PressureMeasurementValueSignal>().WithFactorProvidingParameter<PressureSignalScalingFactorParameter>();
	}

	protected override void AttachCommands()
	{
		base.AttachCommands();
		AttachCommand<AutoZeroCommand>();
	}

	protected override void AttachParameters()
	{
		// Raw device parameters come first. Each calculated parameter whose builder is shown in
		// this document comes after the parameters it names as sources. For example, the signal
		// outputs follow both calculated ranges, the coefficient, the calculated offset and the
		// unit.
		base.AttachParameters();
		AttachParameter<SoftwareReleaseParameter>();
		AttachParameter<IdentificationParameter>();
		AttachParameter<SerialNumberParameter>();
		AttachParameter<PressureUnitParameter>();
		AttachParameter<PressureCoefficientParameter>();
		AttachParameter<PressureParameter>();
		AttachParameter<PressureSignalScalingFactorParameter>();
		AttachParameter<LowPressureRangeParameter>();
		AttachParameter<HighPressureRangeParameter>();
		AttachParameter<ZeroOffsetPressureParameter>();
		AttachParameter<CalculatedZeroOffsetPressureParameter>();
		AttachParameter<CalculatedLowPressureRangeParameter>();
		AttachParameter<CalculatedHighPressureRangeParameter>();
		AttachParameter<ZDecaOffsetParameter>();
		AttachParameter<CalculatedZDecaOffsetParameter>();
		AttachParameter<SignalOutputCoefficientParameter>();
		AttachParameter<CalculatedLowSignalOutputParameter>();
		AttachParameter<CalculatedHighSignalOutputParameter>();
		AttachParameter<SelectableFunctionParameter>();
		AttachParameter<CalculatedAutomaticallyAdjustedParameter>();
		AttachParameter<CalculatedOverPressureDetectionModeParameter>();
	}
}
