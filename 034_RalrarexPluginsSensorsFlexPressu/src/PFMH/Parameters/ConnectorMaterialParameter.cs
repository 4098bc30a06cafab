/*
 * Wraps the device's connector-material code as a long parameter with two named states, 0x01 and
 * 0x03, whose Description attributes carry the display text. Nothing beyond construction and the
 * builder is added.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    #region public classes

    #region [Values]

    #region [LongWithStates]

    /// <summary>
    /// <see cref="LongParameter"/> with states
    /// </summary>
    public class ConnectorMaterialParameter : LongParameterDecoratorBase
    {
        #region [States Definition]

        /// <summary>
        /// States enumeration
        /// </summary>
        public enum States : int
        {
            /// <summary>
            /// Plastic
            /// </summary>
            [Description("Plastic")]
            Plastic = 0x01,
            /// <summary>
            /// AISI 304
            /// </summary>
            [Description("AISI 304")]
            AISI = 0x03
        }

        #endregion [States Definition]

        #region [Public Methods]

        /// <summary>
        /// Passes the wrapped LongParameter to the decorator base and adds no state of its own.
        /// </summary>
        public ConnectorMaterialParameter(LongParameter parameter) : base(parameter) { }

        /// <summary>
        /// Builds the parameter with the same text as variable id and title and attaches the States
        /// enum. A device code other than 1 or 3 matches no member.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<ConnectorMaterialParameter>().WithVariableId("Connector material").WithTitle("Connector material").WithStates<States>();
        }

        #endregion [Public Methods]
    }

    #endregion [LongWithStates]

    #endregion [Values]

    #endregion public classes
}
