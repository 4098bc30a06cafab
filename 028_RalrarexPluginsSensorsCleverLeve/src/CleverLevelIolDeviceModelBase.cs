/*
 * Sets up the IO-Link variants of the CleverLevel device model by registering their commands and
 * parameters with the shared base model. The base model calls AttachCommands and AttachParameters,
 * which chain registrations through builder extensions that set units, titles, factors and
 * dependencies. The abstract generic class on top adds typed access to a graph parameter, which a
 * concrete derived model has to attach itself.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.Commands;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

namespace Ralrarex.Plugins.Sensors.CleverLevel;

/// <summary>
/// Abstract model shared by IO-Link CleverLevel devices, giving every subclass the same two-switch
/// command and parameter set plus the variable names and titles below.
/// </summary>
public abstract class CleverLevelIolDeviceModelBase : CleverLevelDeviceModelBase
{
    /// <summary>
    /// Protected string keys for device variables, kept here so derived models can all use the same
    /// names.
    /// </summary>
    protected const string ProcessDataInSub = "PI_ProcessDataIn_SubIndex";
    protected const string VarSwitch1OutputLogic = "V_Switch1_Output_Logic";
    protected const string VarSwitch2OutputLogic = "V_Switch2_Output_Logic";
    protected const string VarSwitchOutputSettings = "V_Switch_Output_Settings";
    protected const string VarSwitchReleaseDelay = "V_Switch_Release_Delay";
    protected const string Var3PointGraph = "V_3PointGraph";

    /// <summary>
    /// Display titles for derived models. DampingTitle is also used for both switches' damping-time
    /// parameters below.
    /// </summary>
    protected const string DampingTitle = "Damping";
    protected const string TriggerDistanceTitle = "Trigger distance";
    protected const string StartLevelTitle = "Start level";
    protected const string SetPoint1Title = "Set point 1";
    protected const string SetPoint2Title = "Set point 2";

    protected CleverLevelIolDeviceModelBase(
      ISensor sensor,
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Registers the teach and factory-reset commands, then lets the base class add its own
    /// commands.
    /// </summary>
    protected override void AttachCommands()
    {
        AttachCommand<Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings.FactoryResetCommand>();
        AttachCommand<TeachAirCommand>();
        // Each teach-switch command is linked to that switch's hysteresis and window min/max
        // parameters, the values a teach operation concerns.
        AttachCommand<TeachSwitch1Command>()
            .WithDependentParameter<Switch1HysteresisParameter>()
            .WithDependentParameter<Switch1WindowMinParameter>()
            .WithDependentParameter<Switch1WindowMaxParameter>();
        AttachCommand<TeachSwitch2Command>()
            .WithDependentParameter<Switch2HysteresisParameter>()
            .WithDependentParameter<Switch2WindowMinParameter>()
            .WithDependentParameter<Switch2WindowMaxParameter>();

        // Called after this class's registrations, so the base class's commands are attached after
        // the ones above.
        base.AttachCommands();
    }

    /// <summary>
    /// Registers the same polarity, window, damping and hysteresis parameters for both switches,
    /// then the LED and device-state parameters. Each registration's builder calls set its unit,
    /// title or factor.
    /// </summary>
    protected override void AttachParameters()
    {
        AttachParameter<Switch1OutputPolarityParameter>();

        AttachParameter<Switch1WindowMinParameter>()
            .WithUnit(Unit.Percentage)
            .WithTitle("Switch 1 min.");
        AttachParameter<Switch1WindowMaxParameter>()
            .WithUnit(Unit.Percentage)
            .WithTitle("Switch 1 max.");

        AttachParameter<Switch1DampingTimeParameter>()
            .WithTitle(DampingTitle)
            .WithUnit(Unit.Second);

        // Hysteresis is scaled by the inherited WindowTriggerFactor instead of being given a unit,
        // the same for both switches.
        AttachParameter<Switch1HysteresisParameter>()
            .WithFactor(WindowTriggerFactor);

        AttachParameter<Switch2OutputPolarityParameter>();

        AttachParameter<Switch2WindowMinParameter>()
            .WithUnit(Unit.Percentage)
            .WithTitle("Switch 2 min.");
        AttachParameter<Switch2WindowMaxParameter>()
            .WithUnit(Unit.Percentage)
            .WithTitle("Switch 2 max.");

        AttachParameter<Switch2DampingTimeParameter>()
            .WithTitle(DampingTitle)
            .WithUnit(Unit.Second);

        AttachParameter<Switch2HysteresisParameter>()
            .WithFactor(WindowTriggerFactor);

        AttachParameter<LedStatusParameter>();

        // Device state is read from sub-index 0 every 1000 ms.
        AttachParameter<DeviceStateParameter>()
            .WithSubIndex(0)
            .WithUpdateIntervalMs(1000)
            .WithOverwritingStates(new List<DeviceState>
            {
                    new(0, DeviceStateParameter.States.DeviceIsOk, null),
                    new(1, DeviceStateParameter.States.SwitchedByUser, null),
                    new(2, DeviceStateParameter.States.Calibrating, null),
                    new(16,DeviceStateParameter.States.OutOfRange, null),
                    new(32,DeviceStateParameter.States.Configure, null),
                    new(48,DeviceStateParameter.States.ToleranceExceeded, null),
                    new(64,DeviceStateParameter.States.PreconfigurationInvalid, null),
                    new(80,DeviceStateParameter.States.MoreThanOnePointRegisteredOutsideRange, null),
                    new(96,DeviceStateParameter.States.ZeroDetectionIsNotActive, null)
            });
    }


}

/// <summary>
/// Adds the graph parameter contract to the IO-Link base. The type argument T is the graph
/// parameter's value type.
/// </summary>
public abstract class CleverLevelIolDeviceModelWithGraphBase<T> : CleverLevelIolDeviceModelBase
    , IHaveGraphParameter<T>
{
    protected CleverLevelIolDeviceModelWithGraphBase(
      ISensor sensor,
      IVariableSyncManager variableSyncManager,
      IDeviceCommandFactory deviceCommandFactory,
      IBuilderContainer builderContainer)
      : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Looks up the registered IGraphParameter&lt;T&gt; on each access instead of caching it, so a
    /// derived model must attach a parameter implementing that interface.
    /// </summary>
    public IGraphParameter<T> GraphParameter => GetParameter<IGraphParameter<T>>();
}
