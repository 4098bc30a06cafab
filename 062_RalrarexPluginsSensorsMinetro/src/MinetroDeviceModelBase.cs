/*
 * Shared device model for the Minetro sensor types: it holds the distance and signal-strength
 * limits that subclasses can narrow, and it registers the signals, commands, parameters and
 * validator every subclass inherits. Each Attach override adds items through fluent builders that
 * set variable ids, subindexes, units, titles or raw-value-to-state maps. The apply and cancel
 * teach commands are tied to the teach state parameter, which maps raw teach-in status codes to
 * named states.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Plugins.Sensors.Minetro
{
  public abstract class MinetroDeviceModelBase : DeviceModelBase
  {
    /// <summary>
    /// Used below as the polling interval of the quality value parameter (1000 ms).
    /// </summary>
    protected const ulong OneSecondUpdateIntervalInMs = 1000;

    /// <summary>
    /// Distance limits are virtual so a subclass can override them; without overrides the range is
    /// 0 to 1000 with scale factor 1, and the minimum has no initializer, so it is 0.
    /// </summary>
    public virtual float DistanceMaxRangeValue { get; } = 1000;

    public virtual float DistanceScaleFactor { get; } = 1;

    public virtual float DistanceMinRangeValue { get; }

    /// <summary>
    /// Defaults span the full ushort range, 0 to 65535; both bounds are virtual for subclasses.
    /// </summary>
    public virtual ushort RelativeSignalStrengthMaxValue { get; } = ushort.MaxValue;

    public virtual ushort RelativeSignalStrengthMinValue { get; }

    /// <summary>
    /// Slider bounds are not virtual, so every subclass gets 100 to 65000, inside the default
    /// signal-strength range.
    /// </summary>
    public ushort RelativeSignalStrengthSliderMinValue { get; } = 100;

    public ushort RelativeSignalStrengthSliderMaxValue { get; } = 65000;

    /// <summary>
    /// Fixed 0 to 150 range; the minimum defaults to 0.
    /// </summary>
    public ushort RelativeSignalMaxValue { get; } = 150;

    public ushort RelativeSignalMinValue { get; }

    /// <summary>
    /// Internal, so only code in this assembly can build a model without a sensor.
    /// </summary>
    internal MinetroDeviceModelBase(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
      : base(variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Subclasses pass the sensor on to DeviceModelBase along with the shared services.
    /// </summary>
    protected MinetroDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager,
                                               IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) 
                          : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    protected override void AttachSignals()
    {
      AttachSignal<BinaryOutStateSignal>();
      // The ids bind these signals to process-data-in subindexes 3 and 4.
      AttachSignal<QualityBitStateSignal>().WithId("PI_ProcessDataIn_SubIndex3");
      AttachSignal<AlarmStateSignal>().WithId("PI_ProcessDataIn_SubIndex4");
    }

    protected override void AttachCommands()
    {
      AttachCommand<FactoryResetCommand>();

      // Both teach commands depend on TeachStateParameter, which is registered in
      // AttachParameters.
      AttachCommand<ApplyTeachCommand>().WithDependentParameter<TeachStateParameter>();
      AttachCommand<CancelTeachCommand>().WithDependentParameter<TeachStateParameter>();

      // Base commands are added after the Minetro ones; the other overrides here do not call their
      // base.
      base.AttachCommands();
    }

    protected override void AttachParameters()
    {
      // Subindex 0, shown as a percentage and refreshed every OneSecondUpdateIntervalInMs.
      AttachParameter<QualityValueLongParameter>()
        .WithSubIndex(0)
        .WithUnit(Unit.Percentage)
        .WithUpdateIntervalMs(OneSecondUpdateIntervalInMs);

      AttachParameter<Bdc1SetPoint1Parameter>().WithTitle("Switch point");

      // Reads V_Teach-InStatus at subindex 2; raw 0x00, 0x01, 0x04, 0x05 and 0x07 map to the five
      // listed states, and no other raw value gets an overwriting state here.
      AttachParameter<TeachStateParameter>()
        .WithVariableId("V_Teach-InStatus")
        .WithSubIndex(2)
        .WithOverwritingStates(new[]
                               {
                                 new DeviceState(0x00L, TeachStateParameter.States.DisplayedDuringNormalOperation, null),
                                 new DeviceState(0x01L, TeachStateParameter.States.RunningInProgress, null),
                                 new DeviceState(0x04L, TeachStateParameter.States.ApplyInProgress, null),
                                 new DeviceState(0x05L, TeachStateParameter.States.DoneApplySuccess, null),
                                 new DeviceState(0x07L, TeachStateParameter.States.ApplyUnknownError, null)
                               });

      // Raw 0 maps to single-point teach and raw 1 to two-point teach.
      AttachParameter<TeachChannelSelectionParameter>()
        .WithVariableId("V_Teach-InChannel")
        .WithOverwritingStates(new[]
                               {
                                 new DeviceState(0x00L, TeachChannelSelectionParameter.States.SinglePoint, null), //Equivalent to single point teach.
                                 new DeviceState(0x01L, TeachChannelSelectionParameter.States.TwoPoint, null)
                               });

      // The teach timeout is read from variable V_TeachLockTime at subindex 0.
      AttachParameter<QTeachTimeOutParameter>()
        .WithSubIndex(0)
        .WithVariableId("V_TeachLockTime");

      AttachParameter<QualityBitThresholdLongParameter>()
        .WithTitle("Quality bit threshold")
        .WithSubIndex(0);

      // These four filter and output parameters keep their default builder settings.
      AttachParameter<BdcResponseDelayFilterParameter>();
      AttachParameter<BdcReleaseDelayFilterParameter>();
      AttachParameter<BdcPulseDurationParameter>();
      AttachParameter<BdcPolarityParameter>();
    }

    protected override void AttachValidators()
    {
      // Checks the device description against IODD version 1.0.
      AttachValidator(new IoddValidator(major: 1, minor: 0));
    }
  }
}
