/*
 * Declares the local teach mode as a signed state parameter, built through
 * SignedStateParameterBuilder and the signed decorator base. Its builder binds sub-index 0 of
 * V_LocalTeachMode. It pairs 0 and 1 with the XPertStatic and XPressStatic flags of
 * LocalTeachModeParameter.States, giving them the strings XPert and XPress.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    public class LocalTeachModeSignedParameter : SignedStateParameterDecoratorBase, ILocalTeachModeParameter
    {
        public LocalTeachModeSignedParameter(SignedStateParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new SignedStateParameterBuilder<LocalTeachModeSignedParameter>()
                .WithVariableId("V_LocalTeachMode")
                .WithSubIndex(0)
                .WithTitle("Local teach mode")
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, LocalTeachModeParameter.States.XPertStatic, "XPert"),
                    new DeviceState(1, LocalTeachModeParameter.States.XPressStatic, "XPress")
                });
        }

        /// <summary>
        /// Its five members have the same names and descriptions as the first five of
        /// LocalTeachModeParameter.States, but the builder above refers to that other type's flags.
        /// </summary>
        public enum States
        {
            [Description("XPert static")] XPertStatic,
            [Description("XPress static")] XPressStatic,
            [Description("XPert dynamic")] XPertDynamic,
            [Description("XPress dynamic")] XPressDynamic,
            Off
        }
    }
}
