/*
 * Keeps one double per numeric parameter, filled either directly or from values keyed by index
 * within a parameter collection. A later value for the same parameter overwrites an earlier one,
 * and GetValue returns 0 for a parameter never stored.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public class NumericParameterValueStorage
    {
        private readonly Dictionary<INumericParameter, double> _valuesByParameter = new Dictionary<INumericParameter, double>();

        public void AddValues(Dictionary<int, double> valuesByParameterIndex, ParameterCollection correspondingParameterCollection)
        {
            foreach (var valueByParameterIndex in valuesByParameterIndex)
            {
                // Indexes are resolved through the given collection, so they must refer to that
                // collection's parameters.
                var parameter = correspondingParameterCollection.GetParameter<INumericParameter>(valueByParameterIndex.Key);
                _valuesByParameter[parameter] = valueByParameterIndex.Value;
            }
        }

        public void AddValue(INumericParameter parameter, double value)
        {
            _valuesByParameter[parameter] = value;
        }

        public double GetValue(INumericParameter parameter)
        {
            double ret;
            return _valuesByParameter.TryGetValue(parameter, out ret) ? ret : 0;
        }
    }
}
