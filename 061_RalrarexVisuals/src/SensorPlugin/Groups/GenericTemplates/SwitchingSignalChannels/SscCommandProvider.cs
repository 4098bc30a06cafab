/*
 * Answers which teach and reset commands a device model offers for one switching signal channel,
 * and hands those commands out. The channel type fixed at construction decides two things. Ssc4
 * disables static teaching and the teach box regardless of the device, and the counter-reset
 * command is picked per channel. Reflector commands ignore the channel. The Get methods do no
 * availability check of their own, so each is paired with its matching property or method.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

public class SscCommandProvider : ISscCommandProvider
{
    private readonly IDeviceModel _deviceModel;

    /// <summary>
    /// Assigned only in the constructor; every channel-dependent answer below reads it.
    /// </summary>
    private SscType _sscType;

    public SscCommandProvider(IDeviceModel deviceModel, SscType sscType)
    {
        _deviceModel = deviceModel;
        _sscType = sscType;
    }

    public bool SwitchPoint1CanBeTeachedStatic
    {
        get
        {
            // Ssc4 is excluded before the device is asked, so for Ssc4 this is false even when the
            // device has the static set point 1 command. The same rule holds for set point 2 and
            // the teach box.
            if (_sscType == SscType.Ssc4) return false;
            return _deviceModel.HasCommand<IStaticTeachSetPoint1Command>();
        }
    }

    public bool SwitchPoint2CanBeTeachedStatic
    {
        get
        {
            if (_sscType == SscType.Ssc4) return false;
            return _deviceModel.HasCommand<IStaticTeachSetPoint2Command>();
        }
    }

    public bool TeachBoxIsAvailable
    {
        get
        {
            if (_sscType == SscType.Ssc4) return false;
            return _deviceModel.HasAdvancedTeachFunctions();
        }
    }

    /// <summary>
    /// Unlike the teach properties, the reflector checks do not depend on the channel type.
    /// </summary>
    public bool ReflectorTeachCommandIsAssigned => _deviceModel.HasCommand<ITeachReflectorPositionCommand>();

    public bool ReflectorResetCommandIsAssigned => _deviceModel.HasCommand<IReflectorResetCommand>();

    public bool SscCounterResetCommandIsAssigned()
    {
        // Maps the channel to its own counter-reset command type; for example, Ssc3 checks
        // ISsc3CounterResetCommand. An enum value outside Ssc1 to Ssc4 throws
        // ArgumentOutOfRangeException.
        return _sscType switch
        {
            SscType.Ssc1 => _deviceModel.HasCommand<ISsc1CounterResetCommand>(),
            SscType.Ssc2 => _deviceModel.HasCommand<ISsc2CounterResetCommand>(),
            SscType.Ssc3 => _deviceModel.HasCommand<ISsc3CounterResetCommand>(),
            SscType.Ssc4 => _deviceModel.HasCommand<ISsc4CounterResetCommand>(),
            _ => throw new ArgumentOutOfRangeException(nameof(_sscType))
        };
    }

    public ISscCounterResetCommand GetSscCounterResetCommand()
    {
        // Uses the same channel mapping as SscCounterResetCommandIsAssigned. It returns the
        // command through the shared ISscCounterResetCommand type, so callers handle every
        // channel's reset the same way.
        return _sscType switch
        {
            SscType.Ssc1 => _deviceModel.GetCommand<ISsc1CounterResetCommand>(),
            SscType.Ssc2 => _deviceModel.GetCommand<ISsc2CounterResetCommand>(),
            SscType.Ssc3 => _deviceModel.GetCommand<ISsc3CounterResetCommand>(),
            SscType.Ssc4 => _deviceModel.GetCommand<ISsc4CounterResetCommand>(),
            _ => throw new ArgumentOutOfRangeException(nameof(_sscType))
        };
    }

    public ITeachReflectorPositionCommand GetTeachReflectorPositionCommand()
        => _deviceModel.GetCommand<ITeachReflectorPositionCommand>();

    public IReflectorResetCommand GetReflectorResetCommand()
        => _deviceModel.GetCommand<IReflectorResetCommand>();

    public IStaticTeachSetPoint1Command GetStaticTeachSetPoint1Command()
        => _deviceModel.GetCommand<IStaticTeachSetPoint1Command>();

    public IStaticTeachSetPoint2Command GetStaticTeachSetPoint2Command()
        => _deviceModel.GetCommand<IStaticTeachSetPoint2Command>();

    public IDynamicTeachSp1Sp2StartCommand GetDynamicTeachStartCommand()
        => _deviceModel.GetCommand<IDynamicTeachSp1Sp2StartCommand>();

    public IDynamicTeachSp1Sp2StopCommand GetDynamicTeachStopCommand()
        => _deviceModel.GetCommand<IDynamicTeachSp1Sp2StopCommand>();

}
