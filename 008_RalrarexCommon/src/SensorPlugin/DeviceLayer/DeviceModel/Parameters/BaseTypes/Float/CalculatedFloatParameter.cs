using System;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float
{
    /// <summary>
    /// Float parameter calculated from its source parameters; Value is the scaled value.
    /// </summary>
    public class CalculatedFloatParameter : CalculatedNumericParameterBase, IFloatParameter
    {
        public float Value
        {
            get => (float) ScaledValue;
            set => ScaledValue = value;
        }

        public override object ValueObject
        {
            get => Value;
            set
            {
                // Values that cannot be converted are ignored rather than thrown.
                if (value.TryConvertToSingle(out var floatValue))
                {
                    Value = floatValue;
                }
            }
        }
    }
}
