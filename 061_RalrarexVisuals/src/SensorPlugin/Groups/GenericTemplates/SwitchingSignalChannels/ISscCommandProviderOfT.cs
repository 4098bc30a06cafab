/*
 * Supplies the commands a switching signal channel uses for a given device model type: counter
 * reset, reflector position teach, static teach of set points 1 and 2, and dynamic teach start and
 * stop. Boolean members report which teach modes and commands are available, so callers can check
 * them before requesting a command.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels
{
    public interface ISscCommandProvider<TDeviceModel> where TDeviceModel : class, IDeviceModel
    {
        bool SwitchPoint1CanBeTeachedStatic { get; }
        bool SwitchPoint2CanBeTeachedStatic { get; }
        bool TeachBoxIsAvailable { get; }
        bool ReflectorTeachCommandIsAssigned { get; }

        /// <summary>
        /// Unlike the other availability checks, which are properties, counter reset availability
        /// is a method.
        /// </summary>
        bool SscCounterResetCommandIsAssigned();

        ISscCounterResetCommand GetSscCounterResetCommand();
        ITeachReflectorPositionCommand GetTeachReflectorPositionCommand();
        IStaticTeachSetPoint1Command GetStaticTeachSetPoint1Command();
        IStaticTeachSetPoint2Command GetStaticTeachSetPoint2Command();
        IDynamicTeachStartCommand GetDynamicTeachStartCommand();
        IDynamicTeachStopCommand GetDynamicTeachStopCommand();
    }
}
