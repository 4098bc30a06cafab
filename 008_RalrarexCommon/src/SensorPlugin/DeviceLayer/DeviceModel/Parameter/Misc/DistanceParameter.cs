/*
 * Declares a long-valued distance parameter with device states. Its builder reads sub-index 1 of
 * V_MeasurementValues and shows the value under the title Distance in millimetres.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
    public interface IDistanceParameter : ILongParameter, IHaveDeviceStates
    {
    }

    public class DistanceParameter : LongParameterDecoratorBase, IDistanceParameter
    {
        /// <summary>
        /// The wrapped parameter is a LongParameter, so distances are held as whole numbers of
        /// millimetres.
        /// </summary>
        public DistanceParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // FrequencyParameter reads sub-index 3 of the same V_MeasurementValues variable, so
            // the sub-index alone separates the two values. This builder also sets a 1000 ms
            // update interval.
            var builder = new LongParameterBuilder<DistanceParameter>
            {
                Id = "V_MeasurementValues",
                SubIndex = 1,
                UpdateIntervalMs = 1000,
                Title = "Distance",
                Unit = Unit.Millimeter
            };
            return builder;
        }
    }
}
