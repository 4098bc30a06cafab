/*
 * Gives switching signal channel views the teach and reset commands a device offers. Boolean
 * members report whether static set point teaching, the teach box and reflector teach and reset
 * commands are available, and the Get methods hand out the matching command objects: counter
 * reset, reflector teach and reset, static teaching for set points 1 and 2, and a dynamic teach
 * start and stop pair.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

public interface ISscCommandProvider {
    bool SwitchPoint1CanBeTeachedStatic { get; }
    bool SwitchPoint2CanBeTeachedStatic { get; }
    bool TeachBoxIsAvailable { get; }
    bool ReflectorTeachCommandIsAssigned { get; }
    bool ReflectorResetCommandIsAssigned { get; }
    /// <summary>
    /// Unlike the other availability checks, this one is a method rather than a property.
    /// </summary>
    bool SscCounterResetCommandIsAssigned();
    ISscCounterResetCommand GetSscCounterResetCommand();
    ITeachReflectorPositionCommand GetTeachReflectorPositionCommand();
    IReflectorResetCommand GetReflectorResetCommand();
    IStaticTeachSetPoint1Command GetStaticTeachSetPoint1Command();
    IStaticTeachSetPoint2Command GetStaticTeachSetPoint2Command();
    IDynamicTeachSp1Sp2StartCommand GetDynamicTeachStartCommand();
    IDynamicTeachSp1Sp2StopCommand GetDynamicTeachStopCommand();
}
