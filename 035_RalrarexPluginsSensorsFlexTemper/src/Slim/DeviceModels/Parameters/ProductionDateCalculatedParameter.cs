/*
 * Builds a read-only production date string from the raw day, month and year variables. Only a
 * value function is set, so the parameter has no write path.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class ProductionDateCalculatedParameter : CalculatedStringParameterDecoratorBase
    {
        public ProductionDateCalculatedParameter(CalculatedStringParameter parameter) : base(parameter)
        {
            parameter.CalcValueFunc = CalcScaledValueFunc;
        }

        private string CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
        {
            var day = GetSourceParameter<DayParameter>().Value;
            var month = GetSourceParameter<MonthParameter>().Value;
            var year = GetSourceParameter<YearParameter>().Value;

            // Each part is padded to two digits and the year gets the literal prefix "20". D2 pads
            // but does not cut, so a year value above 99 gives more than four year digits.
            return $"{day:D2}.{month:D2}.20{year:D2}";
        }

        /// <summary>
        /// Declares the three raw parts that the value function reads.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedStringParameterBuilder<ProductionDateCalculatedParameter>()
                .WithSourceParameter<DayParameter>()
                .WithSourceParameter<MonthParameter>()
                .WithSourceParameter<YearParameter>()
                .WithTitle("Product date");
        }
    }
}
