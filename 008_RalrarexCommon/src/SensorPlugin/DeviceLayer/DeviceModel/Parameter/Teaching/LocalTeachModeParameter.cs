/*
 * Declares the local teach mode as a state parameter and lists the teach-mode flags that a
 * device's states may refer to. The builder names only the variable, the sub-index and the title.
 * Unlike TeachModeParameter, it passes no overwriting states here.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    public class LocalTeachModeParameter : StateParameterDecoratorBase, ILocalTeachModeParameter
    {
        public LocalTeachModeParameter(StateParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new StateParameterBuilder<LocalTeachModeParameter>()
                .WithVariableId("V_TeachModeSettings")
                .WithSubIndex(1)
                .WithTitle("Local teach mode");
        }

        /// <summary>
        /// Members are numbered implicitly from 0 in declaration order, so inserting one in the
        /// middle changes the numbers of all that follow. Each Description attribute holds display
        /// text, and members without one carry none here.
        /// </summary>
        public enum States
        {
            /// <summary>
            /// The builder of LocalTeachModeSignedParameter pairs its values 0 and 1 with
            /// XPertStatic and XPressStatic from this enum.
            /// </summary>
            [Description("XPert static")] XPertStatic,
            [Description("XPress static")] XPressStatic,
            [Description("XPert dynamic")] XPertDynamic,
            [Description("XPress dynamic")] XPressDynamic,
            Off,
            Locked,
            Unlocked,
            Undefined,
            [Description("Locked by external teach")] LockedByTeachExtern,
            [Description("Teach 1 NO")] Teach1No,
            [Description("Teach 2 NA")] Teach2Na,
            [Description("Teach 2 NO")] Teach2No,
            [Description("Teach in process")] TeachInProcess,
            [Description("Teach input")] TeachInput,
            [Description("Teach key")] TeachKey,
            XPert,
            XPress,
            // The local teach modes of the ultrasonic sensors (Uxxx).
            [Description("Local teach")] LocalTeach,
            [Description("Normal operation")] NormalOperation,
            Point,
            Static,
            String,
            Window
        }
    }
}
