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
    public class ConnectionTypeParameter : LongParameterDecoratorBase
    {
        #region [States Definition]

        /// <summary>
        /// States enumeration
        /// </summary>
        public enum States : int
        {
            /// <summary>
            /// “G 1/2” A flush DIN3852”
            /// </summary>
            [Description("“G 1/2” A flush DIN3852”")]
            Type41 = 0x29,
            /// <summary>
            /// “G 1” flush cone”
            /// </summary>
            [Description("“G 1” flush cone”")]
            Type44 = 0x2C,
            /// <summary>
            /// “DN38 3A Hygienic Connection. 3-A”
            /// </summary>
            [Description("“DN38 3A Hygienic Connection. 3-A”")]
            Type50 = 0x32,
            /// <summary>
            /// “DN38 ISO 2852 / TriClamp 1 1/2”, 3-A”
            /// </summary>
            [Description("“DN38 ISO 2852 / TriClamp 1 1/2”, 3-A”")]
            Type51 = 0x33,
            /// <summary>
            /// “DN51 ISO 2852 Clamp. 3-A”
            /// </summary>
            [Description("“DN51 ISO 2852 Clamp. 3-A”")]
            Type54 = 0x36,
            /// <summary>
            /// “DN76 Hygienic Connection. 3-A”
            /// </summary>
            [Description("“DN76 Hygienic Connection. 3-A”")]
            Type56 = 0x38,
            /// <summary>
            /// “DN40/125 GEA Tuchenhagen Varivent”
            /// </summary>
            [Description("“DN40/125 GEA Tuchenhagen Varivent”")]
            Type61 = 0x3D,
            /// <summary>
            /// “G 1/2” A flush DIN3852, cooling neck”
            /// </summary>
            [Description("“G 1/2” A flush DIN3852, cooling neck”")]
            Type71 = 0x47,
            /// <summary>
            /// “G 1” flush cone, cooling neck”
            /// </summary>
            [Description("“G 1” flush cone, cooling neck”")]
            Type74 = 0x4A,
            /// <summary>
            /// “DN38 3A Hygienic Connection. 3-A, cooling neck”
            /// </summary>
            [Description("“DN38 3A Hygienic Connection. 3-A, cooling neck”")]
            Type80 = 0x50,
            /// <summary>
            /// “DN38 ISO 2852 / TriClamp 1 1/2”, 3-A, cooling neck”
            /// </summary>
            [Description("“DN38 ISO 2852 / TriClamp 1 1/2”, 3-A, cooling neck”")]
            Type81 = 0x51,
            /// <summary>
            /// “DN51 ISO 2852 Clamp. 3-A, cooling neck
            /// </summary>
            [Description("“DN51 ISO 2852 Clamp. 3-A, cooling neck")]
            Type84 = 0x54,
            /// <summary>
            /// “Other”
            /// </summary>
            [Description("“Other”")]
            Type99 = 0x63
        }

        #endregion [States Definition]

        #region [Public Methods]

        /// <summary>
        /// Plain selection parameter with no derived behaviour.
        /// </summary>
        public ConnectionTypeParameter(LongParameter parameter) : base(parameter) { }

        /// <summary>
        /// The enum values are the codes the device uses, and the descriptions are the labels shown
        /// for them. The values do not run in sequence, so a new entry needs its own explicit code.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<ConnectionTypeParameter>().WithVariableId("Connection type").WithTitle("Connection type").WithStates<States>();
        }

        #endregion [Public Methods]
    }

    #endregion [LongWithStates]


    #endregion [Values]

    #endregion public classes
}
