/*
 * Reports which teach and counter-reset commands the device model has attached for one switching
 * signal channel, chosen at construction, and hands those commands out. Each check asks the model
 * whether a command interface is attached, and most Get methods fetch that same interface, so a
 * caller can test the matching flag before fetching. The stored channel type does two things. For
 * Ssc4 it turns off static set-point teaching and the teach box, whatever the model supports. It
 * also picks which of the four counter-reset interfaces is used.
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
    public class SscCommandProvider<TDeviceModel> : ISscCommandProvider<TDeviceModel>
        where TDeviceModel : class, IDeviceModel
    {
        private readonly IDeviceModel _deviceModel;
        /// <summary>
        /// Set only by the constructor. Every check and the counter-reset lookup read it on each
        /// call rather than caching a result.
        /// </summary>
        private SscType _sscType;

        public SscCommandProvider(TDeviceModel deviceModel, SscType sscType)
        {
            _deviceModel = deviceModel;
            _sscType = sscType;
        }

        /// <summary>
        /// Short-circuits: for Ssc4 the model is never queried, and the result is false even if the
        /// command is attached.
        /// </summary>
        public bool SwitchPoint1CanBeTeachedStatic =>
            _sscType != SscType.Ssc4 && _deviceModel.IsCommandAttached<IStaticTeachSetPoint1Command>();

        public bool SwitchPoint2CanBeTeachedStatic =>
            _sscType != SscType.Ssc4 && _deviceModel.IsCommandAttached<IStaticTeachSetPoint2Command>();

        /// <summary>
        /// True only when the channel is not Ssc4 and the model also reports advanced teach
        /// functions.
        /// </summary>
        public bool TeachBoxIsAvailable =>
            _sscType != SscType.Ssc4 && _deviceModel.HasAdvancedTeachFunctions();

        public bool ReflectorTeachCommandIsAssigned => _deviceModel.IsCommandAttached<ITeachReflectorPositionCommand>();

        public bool SscCounterResetCommandIsAssigned()
        {
            // Each channel maps to its own counter-reset interface; for example, Ssc2 asks for
            // ISsc2CounterResetCommand. A value outside Ssc1 to Ssc4, such as an integer cast to
            // SscType, throws.
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.IsCommandAttached<ISsc1CounterResetCommand>();
                case SscType.Ssc2:
                    return _deviceModel.IsCommandAttached<ISsc2CounterResetCommand>();
                case SscType.Ssc3:
                    return _deviceModel.IsCommandAttached<ISsc3CounterResetCommand>();
                case SscType.Ssc4:
                    return _deviceModel.IsCommandAttached<ISsc4CounterResetCommand>();
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(_sscType));
            }
        }

        public ISscCounterResetCommand GetSscCounterResetCommand()
        {
            // Mirrors the switch in SscCounterResetCommandIsAssigned, so the check and the fetch
            // look at the same interface. Each channel-specific command is returned as the shared
            // ISscCounterResetCommand type.
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.GetCommand<ISsc1CounterResetCommand>();
                case SscType.Ssc2:
                    return _deviceModel.GetCommand<ISsc2CounterResetCommand>();
                case SscType.Ssc3:
                    return _deviceModel.GetCommand<ISsc3CounterResetCommand>();
                case SscType.Ssc4:
                    return _deviceModel.GetCommand<ISsc4CounterResetCommand>();
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(_sscType));
            }
        }

        public ITeachReflectorPositionCommand GetTeachReflectorPositionCommand()
        {
            return _deviceModel.GetCommand<ITeachReflectorPositionCommand>();
        }

        public IStaticTeachSetPoint1Command GetStaticTeachSetPoint1Command()
        {
            return _deviceModel.GetCommand<IStaticTeachSetPoint1Command>();
        }

        public IStaticTeachSetPoint2Command GetStaticTeachSetPoint2Command()
        {
            return _deviceModel.GetCommand<IStaticTeachSetPoint2Command>();
        }

        /// <summary>
        /// Dynamic teach start and stop are fetched straight from the model, with no channel-type
        /// condition.
        /// </summary>
        public IDynamicTeachStartCommand GetDynamicTeachStartCommand()
        {
            return _deviceModel.GetCommand<IDynamicTeachStartCommand>();
        }

        public IDynamicTeachStopCommand GetDynamicTeachStopCommand()
        {
            return _deviceModel.GetCommand<IDynamicTeachStopCommand>();
        }
    }
}
