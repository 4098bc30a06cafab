/*
 * Exposes the sampling mode as a long parameter from V_OperationMode at sub-index 3. GetBuilder
 * configures the builder, and the constructor wraps the built long parameter in the decorator
 * base. The nested States enum names the modes but is not passed to the builder here.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode
{
    public class SamplingModeParameter : LongParameterDecoratorBase, ISamplingModeParameter
    {
        public SamplingModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // No update interval or unit is set. Sub-index 3 sits between the precision filter at
            // 1 and the sampling time at 4 of the same variable.
            var builder = new LongParameterBuilder<SamplingModeParameter>()
            {
                Id = "V_OperationMode",
                SubIndex = 3,
                Title = "Sampling mode",
            };

            return builder;
        }

        /// <summary>
        /// Numbers run 0 to 7 in the groups marked by the comments. Description attributes give
        /// spaced display text for names of more than one word, such as SingleShot.
        /// </summary>
        public enum States
        {
            [Description("Free running")]
            FreeRunning = 0,
            Interval = 1,

            // The modes the OMxx names.
            Auto = 2,
            Hardware = 3,

            // The modes the OM60 names.
            [Description("Single shot")]
            SingleShot = 4,
            [Description("Point based only")]
            PointBasedOnly = 5,
            [Description("Point based")]
            PointBased = 6,
            [Description("Time based")]
            TimeBased = 7,
        }
    }
}
