/*
 * Works out which teach features a device model supports, using only the commands and parameters
 * it declares. Each public pair check needs both of its commands. The private helpers combine
 * those pairs into "any two-point" and "any dynamic", and the combined checks compare those two
 * families. Nothing is cached, so every call asks the model again through HasCommand and
 * HasParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel
{
    /// <summary>
    /// The teach procedures a device model offers, each given by the commands it needs: a two-point
    /// teach of a switch point sends its two teach point commands, a dynamic teach its start and
    /// stop commands.
    /// </summary>
    public static class TeachFunctionsExtensions
    {
        /// <summary>
        /// A model that declares only the first teach point command of switch point 1 gets false
        /// here, because both commands are required.
        /// </summary>
        public static bool HasTwoPointTeachSp1Functions(this IDeviceModel deviceModel)
        {
            return deviceModel.HasCommand<ITeachSp1Tp1Command>() && deviceModel.HasCommand<ITeachSp1Tp2Command>();
        }

        public static bool HasTwoPointTeachSp2Functions(this IDeviceModel deviceModel)
        {
            return deviceModel.HasCommand<ITeachSp2Tp1Command>() && deviceModel.HasCommand<ITeachSp2Tp2Command>();
        }

        /// <summary>
        /// The dynamic checks need a start command and a stop command; a model with only a start
        /// command does not count.
        /// </summary>
        public static bool HasDynamicTeachSp1Functions(this IDeviceModel deviceModel)
        {
            return deviceModel.HasCommand<IDynamicTeachSp1StartCommand>() && deviceModel.HasCommand<IDynamicTeachSp1StopCommand>();
        }

        public static bool HasDynamicTeachSp2Functions(this IDeviceModel deviceModel)
        {
            return deviceModel.HasCommand<IDynamicTeachSp2StartCommand>() && deviceModel.HasCommand<IDynamicTeachSp2StopCommand>();
        }

        /// <summary>
        /// The Sp1Sp2 start and stop pair is checked on its own. It makes HasDynamicTeachFunctions
        /// true even when neither the Sp1 pair nor the Sp2 pair exists.
        /// </summary>
        public static bool HasDynamicTeachSp1Sp2Functions(this IDeviceModel deviceModel)
        {
            return deviceModel.HasCommand<IDynamicTeachSp1Sp2StartCommand>() && deviceModel.HasCommand<IDynamicTeachSp1Sp2StopCommand>();
        }

        /// <summary>
        /// True when the teach box can be shown: the device reports its teach state, takes the
        /// cancel command, and offers at least one two-point or dynamic teach.
        /// </summary>
        public static bool HasAdvancedTeachFunctions(this IDeviceModel deviceModel)
        {
            // The two families alone are not enough. For example, a model with both two-point
            // pairs but no ICancelTeachCommand returns false.
            return deviceModel.HasParameter<ITeachStateParameter>()
                   && deviceModel.HasCommand<ICancelTeachCommand>()
                   && (HasTwoPointTeachFunctions(deviceModel) || HasDynamicTeachFunctions(deviceModel));
        }

        /// <summary>
        /// Returns false when the model offers neither family and also when it offers both. For
        /// example, dynamic Sp1 plus two-point Sp2 gives false here and in
        /// HasOnlyTwoPointTeachFunctions. The teach state parameter and the cancel command are not
        /// checked.
        /// </summary>
        public static bool HasOnlyDynamicTeachFunctions(this IDeviceModel deviceModel)
        {
            return HasDynamicTeachFunctions(deviceModel) && !HasTwoPointTeachFunctions(deviceModel);
        }

        public static bool HasOnlyTwoPointTeachFunctions(this IDeviceModel deviceModel)
        {
            return HasTwoPointTeachFunctions(deviceModel) && !HasDynamicTeachFunctions(deviceModel);
        }

        /// <summary>
        /// Either switch point is enough. The helper is called as a plain static method rather than
        /// as an extension.
        /// </summary>
        private static bool HasTwoPointTeachFunctions(IDeviceModel deviceModel)
        {
            return deviceModel.HasTwoPointTeachSp1Functions() || deviceModel.HasTwoPointTeachSp2Functions();
        }

        /// <summary>
        /// True if any one of the three dynamic start and stop pairs is complete.
        /// </summary>
        private static bool HasDynamicTeachFunctions(IDeviceModel deviceModel)
        {
            return deviceModel.HasDynamicTeachSp1Functions()
                   || deviceModel.HasDynamicTeachSp2Functions()
                   || deviceModel.HasDynamicTeachSp1Sp2Functions();
        }
    }
}
