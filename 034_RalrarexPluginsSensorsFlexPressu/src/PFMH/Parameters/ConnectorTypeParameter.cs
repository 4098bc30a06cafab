/*
 * Wraps the device's connector-type code as a long parameter with three named states numbered 1 to
 * 3, each labelled by its Description attribute. Only the constructor and the builder are defined.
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
    public class ConnectorTypeParameter : LongParameterDecoratorBase
    {
        #region [States Definition]

        /// <summary>
        /// States enumeration
        /// </summary>
        public enum States : int
        {
            /// <summary>
            /// Values start at 1, so a device code of 0 matches no member.
            /// </summary>
            [Description("M12, 5 pins")]
            M125Pin = 1,
            [Description("M12, 8 pins")]
            M128Pin = 2,
            [Description("Cable gland, M16")]
            Cable = 3
        }

        #endregion [States Definition]

        #region [Public Methods]

        /// <summary>
        /// Only forwards the wrapped LongParameter to the decorator base.
        /// </summary>
        public ConnectorTypeParameter(LongParameter parameter) : base(parameter) { }

        /// <summary>
        /// Uses "Connector type" as both variable id and title and attaches States.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<ConnectorTypeParameter>().WithVariableId("Connector type").WithTitle("Connector type").WithStates<States>();
        }

        #endregion [Public Methods]
    }

    #endregion [LongWithStates]

    #endregion [Values]

    #endregion public classes
}
