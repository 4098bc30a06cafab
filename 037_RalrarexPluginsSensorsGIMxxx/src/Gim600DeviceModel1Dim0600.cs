/*
 * Builds a one-axis slope sensor model on top of GIMxxxDeviceModel1DimBase. It fixes the starting
 * orientation to Unknown and contributes a single filter cutoff frequency addition. It registers
 * longitudinal slope signals in 16-bit and 32-bit form, plus a device temperature signal. The
 * parameter hook binds the error reporting entries and, for each slope width, an operating
 * parameter, a preset, an offset and a differential offset. Every registration is tied to a string
 * id made of a leading number and a readable name.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;
using Ralrarex.Plugins.Sensors.GIMxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.GIMxxx.Orientation;

namespace Ralrarex.Plugins.Sensors.GIMxxx;

public sealed class Gim600DeviceModel1Dim0600 : GIMxxxDeviceModel1DimBase
{
	#region Public Properties

	/// <summary>
	/// The property initializer runs once per instance, so each model owns its own settings object,
	/// and that object starts at Orientation.Unknown rather than at a fixed mounting.
	/// </summary>
	public override IOrientationSettings OrientationSettings { get; } = new AdjustableOrientationSettings(Orientation.Orientation.Unknown);

	#endregion // Public Properties

	#region Construction

	/// <summary>
	/// Adds no logic of its own; all four dependencies go straight to the base constructor.
	/// </summary>
	public Gim600DeviceModel1Dim0600(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
		: base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
	{
	}

	#endregion // Construction

	#region Protected Methods

	protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
	{
		// A new array is built on every call, so no two callers share one list; it holds exactly
		// one addition.
		return new IDeviceModelAddition[]
		{
			new FilterCutOffFrequencyAddition("2603_Filter cutoff frequency")
		};
	}

	protected override void AttachSignals()
	{
		// The base signals are attached first, so the three added here come after them.
		base.AttachSignals();

		(AttachSignal<SlopeLongitudinal16Signal>()).WithId("6010_Slope long16");
		(AttachSignal<SlopeLongitudinal32Signal>()).WithId("6110_Slope long32");
		(AttachSignal<DeviceTemperatureSignal>()).WithId("6511_Device temperature");
	}

	protected override void AttachParameters()
	{
		// The base call runs before the eleven attachments below. The three error entries come
		// first, then the 16-bit longitudinal group and then the 32-bit one, each as operating
		// parameter, preset, offset and differential offset.
		base.AttachParameters();
		
		(AttachParameter<ErrorRegisterParameter>()).WithVariableId("1001_Error register");
		(AttachParameter<PredefinedErrorFieldParameter>()).WithVariableId("1003_Pre-defined error field");
		(AttachParameter<NumberOfErrorsParameter>()).WithVariableId("1003_00_Number of errors");
		(AttachParameter<SlopeLongitudinal16OperatingParameterParameter>()).WithVariableId("6011_Slope long16 operating parameter");
		(AttachParameter<SlopeLongitudinal16PresetParameter>()).WithVariableId("6012_Slope long16 preset value");
		(AttachParameter<SlopeLongitudinal16OffsetParameter>()).WithVariableId("6013_Slope long16 offset");
		(AttachParameter<DifferentialSlopeLongitudinal16OffsetParameter>()).WithVariableId("6014_Differential slope long16 offset");
		(AttachParameter<SlopeLongitudinal32OperatingParameterParameter>()).WithVariableId("6111_Slope long32 operating parameter");
		(AttachParameter<SlopeLongitudinal32PresetParameter>()).WithVariableId("6112_Slope long32 preset value");
		(AttachParameter<SlopeLongitudinal32OffsetParameter>()).WithVariableId("6113_Slope long32 offset");
		(AttachParameter<DifferentialSlopeLongitudinal32OffsetParameter>()).WithVariableId("6114_Differential slope long32 offset");
	}

	#endregion // Protected Methods
}
