/*
 * Exposes the precision filter setting as a long parameter read from V_OperationMode at sub-index
 * 1. GetBuilder configures the builder, and the constructor wraps the built long parameter. The
 * nested States enum names the filter settings, but this builder attaches no states to the
 * parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Precision
{
    public class PrecisionFilterParameter : LongParameterDecoratorBase, IPrecisionFilterParameter
    {

        public PrecisionFilterParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The sampling mode and sampling time parameters read sub-indices 3 and 4 of this same
            // V_OperationMode variable.
            var builder = new LongParameterBuilder<PrecisionFilterParameter>
            {
                Id = "V_OperationMode",
                SubIndex = 1,
                Title = "Precision filter",
            };
            return builder;
        }

        /// <summary>
        /// Numbers run 0 to 12 without gaps. Members whose display text differs from the identifier
        /// carry a Description, so Filter3x shows as Filter 3x.
        /// </summary>
        public enum States
        {
            [Description("Very high")]
            VeryHigh = 0,
            Standard = 1,
            High = 2,
            Highest = 3,
            Custom = 4,

            // The filter settings the OMxx and OM60 name.
            Off = 5,
            On = 6,
            Advanced = 7,
            Fast = 8,
            [Description("Filter 3x")]
            Filter3x = 9,
            Precise = 10,
            [Description("User defined")]
            UserDefined = 11,
            [Description("User defined (locator)")]
            UserDefinedLocator = 12,
        }
    }
}
