/*
 * Defines the OF10 response time as a long-valued device parameter. The interface is its lookup
 * key, and the class wraps a LongParameter. GetBuilder binds it to device variable
 * V_ProcessingMode and maps the device values 1 to 6 onto six named speed/range states.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.OF10.Parameter
{
    /// <summary>
    /// Key of the response time parameter.
    /// </summary>
    public interface IResponseTimeParameter : ILongParameter
    {
    }

    public class ResponseTimeParameter : LongParameterDecoratorBase, IResponseTimeParameter
    {
        public ResponseTimeParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Only device values 1 through 6 are mapped, so 0 or anything above 6 has no named state.
        /// </summary>
        public static Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.IDeviceParameterBuilder GetBuilder() =>
                    new Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<ResponseTimeParameter>()
                .WithVariableId("V_ProcessingMode")
                    .WithTitle("Response time")
                    .WithState(1, States.Ultra)
                    .WithState(2, States.High)
                    .WithState(3, States.Standard)
                    .WithState(4, States.HighRes)
                    .WithState(5, States.LongRange)
                    .WithState(6, States.UltraLongRange)
                ;

        /// <summary>
        /// Each member's display text is in its Description attribute. The members' own numeric
        /// values run from 0 to 5, one below the device values registered in GetBuilder, so casting
        /// a device value misreads it: (States)1 is High, while device value 1 means Ultra.
        /// </summary>
        public enum States
        {
            [Description("Ultra-high-speed")] Ultra,
            [Description("High-speed")] High,
            [Description("Standard")] Standard,
            [Description("High-resolution")] HighRes,
            [Description("Long-range")] LongRange,
            [Description("Ultra-long-range")] UltraLongRange
        }
    }
}
