/*
 * Declares a long-valued filter parameter with device states. It is read from sub-index 208 of
 * V_Filter under the title Filter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter
{
    public interface IFilterParameter : ILongParameter, IHaveDeviceStates
    {
    }

    public class FilterParameter : LongParameterDecoratorBase, IFilterParameter
    {
        public FilterParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Uses an object initializer after an explicit empty constructor call. No unit or
            // update interval is set, unlike the measurement parameters in this folder.
            var builder = new LongParameterBuilder<FilterParameter>()
            {
                Id = "V_Filter",
                SubIndex = 208,
                Title = "Filter"
            };
            return builder;
        }
    }
}
