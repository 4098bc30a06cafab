/*
 * Builds one measurement data string out of two base64 parts held in the first-part and
 * second-part parameters. Calculation reads both sources, returns an empty string unless both are
 * present, and otherwise decodes, concatenates and re-encodes the bytes.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class CalculatedMeasureDataParameter : CalculatedStringParameterDecoratorBase
    {
        public CalculatedMeasureDataParameter(CalculatedStringParameter parameter) : base(parameter)
        {
            // Only a value calculator is installed and no write action, so this parameter is only
            // ever computed from its sources.
            parameter.CalcValueFunc = CalcScaledValueFunc;
        }

        private string CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
        {
            var measureFirstPart = GetSourceParameter<MeasurementDataFirstPartParameter>().Value;
            var measureSecondPart = GetSourceParameter<MeasurementDataSecondPartParameter>().Value;
            // If either part is null or empty the result is an empty string, so a half-received
            // measurement never produces partial data.
            if (string.IsNullOrEmpty(measureFirstPart) || string.IsNullOrEmpty(measureSecondPart))
            {
                return "";
            }

            return CombineData(measureFirstPart, measureSecondPart);
        }

        /// <summary>
        /// The parts are joined as bytes, not as strings, because a padded first part cannot simply
        /// be followed by more base64 text. For example, two 4-byte parts, each "xxxxxw==", decode
        /// to 8 bytes, which re-encode to 12 characters without any inner padding.
        /// </summary>
        private string CombineData(string measureStart, string measureEnd)
        {
            // Convert.FromBase64String throws a FormatException when a part is not valid base64,
            // and that exception comes out of the calculation.
            var measureStartBytes = Convert.FromBase64String(measureStart);
            var measureEndBytes = Convert.FromBase64String(measureEnd);

            var measure = new byte[measureStartBytes.Length + measureEndBytes.Length];
            Buffer.BlockCopy(measureStartBytes, 0, measure, 0, measureStartBytes.Length);
            // The second part is copied in at an offset equal to the first part's length, so its
            // bytes directly follow the first part's bytes.
            Buffer.BlockCopy(measureEndBytes, 0, measure, measureStartBytes.Length, measureEndBytes.Length);

            return Convert.ToBase64String(measure);
        }
        
        public static IDeviceParameterBuilder GetBuilder() =>
            new CalculatedStringParameterBuilder<CalculatedMeasureDataParameter>()
                .WithSourceParameter<MeasurementDataFirstPartParameter>()
                .WithSourceParameter<MeasurementDataSecondPartParameter>()
                .WithTitle("Measurement data");
    }
}
