/*
 * Holds the States enum shared by both relay mode parameters. Its constructor is protected, so
 * only derived classes can wrap a LongParameter.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;


namespace Ralrarex.Plugins.Sensors.DFON.Parameters
{
    public abstract class RelayModeParameterBase : LongParameterDecoratorBase
    {
        /// <summary>
        /// These numbers are not the device codes, because each derived builder pairs its own raw
        /// codes with the members. Renumbering here leaves device meanings alone, while renaming or
        /// removing a member breaks those builders. Neither RelayMode1Parameter nor
        /// RelayMode2Parameter maps SetpointResetpoint or WindowMode.
        /// </summary>
        public enum States
        {
            [Description("Always open")]
            AlwaysOpen = 0,
            [Description("Always closed")]
            AlwaysClosed = 1,
            [Description("Normally open")]
            NormallyOpen = 2,
            [Description("Normally closed")]
            NormallyClosed = 3,
            [Description("Error indication NO")]
            ErrorIndicationNormallyOpen = 4,
            [Description("Error indication NC")]
            ErrorIndicationNormallyClosed = 5,
            [Description("Reflect relay 1")]
            ReflectRelay1 = 6,
            [Description("Set point / reset point")]
            SetpointResetpoint = 7,
            [Description("Window")]
            WindowMode = 8
        }

        protected RelayModeParameterBase(LongParameter parameter) : base(parameter) { }
    }
}
