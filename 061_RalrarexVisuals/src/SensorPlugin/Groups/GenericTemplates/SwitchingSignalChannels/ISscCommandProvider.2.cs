using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels
{
    /// <summary>
    /// Supplies the teach commands for one device model type. Check the matching flags before
    /// requesting a command.
    /// </summary>
    public interface ISscCommandProvider<TDeviceModel> where TDeviceModel : class, IDeviceModel
    {
        bool SwitchPoint1CanBeTeachedStatic { get; }
        bool SwitchPoint2CanBeTeachedStatic { get; }
        bool TeachBoxIsAvailable { get; }
        bool ReflectorTeachCommandIsAssigned { get; }

        /// <summary>
        /// Unlike the other checks, this is a method rather than a property.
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
