/*
 * Wraps a long device parameter as the smoothing factor and builds its description from one entry
 * of the exponential filter variable, shown as a percentage.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;


namespace Ralrarex.Plugins.Sensors.OTxxx.Parameter
{
    public class SmoothingFactorParameter : LongParameterDecoratorBase, ISmoothingFactorParameter
    {
        public SmoothingFactorParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Returns parameter builder for this parameter type
        /// </summary>
        /// <returns>Paramter builder</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            var builder = new LongParameterBuilder<SmoothingFactorParameter>();
            builder.Id = "V_PV_ExponentialFilter";
            // Entry 2 of the filter variable holds the factor; other entries of that variable are
            // not read here.
            builder.SubIndex = 2;
            builder.Title = "Smoothing factor";

            // Shown with a percent unit; the raw long value is not scaled here.
            builder.Unit = Unit.Percentage;

            return builder;
        }
    }
}
