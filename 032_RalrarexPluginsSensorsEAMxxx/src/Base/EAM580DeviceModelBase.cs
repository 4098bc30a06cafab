/*
 * Extends the encoder device model with the signals and parameters of an EAM580 device, each bound
 * to a variable id string. Both overrides call the base version first, so the inherited entries
 * are attached before these. Some parameters are linked to dependents or sources through the
 * builder chain.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Base;

public abstract class EAM580DeviceModelBase : EncoderDeviceModelBase
{
	#region Constructors

	protected EAM580DeviceModelBase
	(
		ISensor sensor,
		IVariableSyncManager variableSyncManager,
		IDeviceCommandFactory deviceCommandFactory,
		IBuilderContainer builderContainer)
		: base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
	{
	}

	#endregion

	#region Methods

	protected override void AttachSignals()
	{
		base.AttachSignals();

		// The position signal and the position parameter below share the id "6004_Position value",
		// so both name the same variable.
		AttachSignal<PositionValueSignal>()
			.WithId("6004_Position value");

		AttachSignal<SpeedValueSignal>()
			.WithId("6030_01_Speed value channel 1");
	}

	protected override void AttachParameters()
	{
		base.AttachParameters();

		AttachParameter<PositionParameter>()
			.WithVariableId("6004_Position value");

		AttachParameter<OffsetParameter>()
			.WithVariableId("6509_Offset value");

		// Offset is registered as a dependent of the preset parameter.
		AttachParameter<PresetParameter>()
			.WithVariableId("6003_Preset value")
			.WithDependentParameter<OffsetParameter>();

		AttachParameter<ErrorRegisterParameter>()
			.WithVariableId("1001_Error register");

		// Units per revolution and total measuring range each list the other as a dependent, a
		// two-way link. Single-turn resolution is also listed as a dependent by the operating
		// parameters.
		AttachParameter<MeasuringUnitsPerRevolutionParameter>()
			.WithVariableId("6001_Measuring units per revolution")
			.WithDependentParameter<TotalMeasuringRangeParameter>()
			.WithDependentParameter<SingleTurnResolutionParameter>();

		AttachParameter<TotalMeasuringRangeParameter>()
			.WithVariableId("6002_Total measuring range in measuring units")
			.WithDependentParameter<MeasuringUnitsPerRevolutionParameter>();

		AttachParameter<OperatingParametersParameter>()
			.WithVariableId("6000_Operating parameters")
			.WithDependentParameter<SingleTurnResolutionParameter>();

		AttachParameter<OperatingStatusParameter>()
			.WithVariableId("6500_Operating status");

		AttachParameter<NumberOfErrorsParameter>()
			.WithVariableId("1003_00_Number of errors");

		// Alarms and warnings are attached without a variable id.
		AttachParameter<EncoderAlarmsParameter>();

		AttachParameter<EncoderWarningsParameter>();

		// Has no variable id of its own and is fed by two source parameters, named by interface
		// type rather than by concrete class.
		AttachParameter<CalculatedActiveUnitsPerRevolutionParameter>()
			.WithSourceParameter<IOperatingParametersParameter>()
			.WithSourceParameter<IMeasuringUnitsPerRevolutionParameter>();
	}
	#endregion
}
