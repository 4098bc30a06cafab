using System;
using System.Collections.Generic;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean
{
    /// <summary>
    /// Boolean parameter calculated from its source parameters; writes go to WriteValueAction.
    /// </summary>
    public class CalculatedBooleanParameter : CalculatedParameterBase, IBooleanParameter
    {
        public Func<ICollection<IDeviceParameter>, bool> CalcValueFunc { get; set; }

        public Action<ICollection<IDeviceParameter>, bool> WriteValueAction { get; set; }

        /// <summary>
        /// False while no calculation function is set.
        /// </summary>
        public bool Value
        {
            get => CalcValueFunc?.Invoke(Sources) ?? false;
            set
            {
                if (WriteValueAction == null)
                {
                    return;
                }

                WriteValueAction(Sources, value);
                UpdateDependentParameters();
            }
        }

        public override object ValueObject
        {
            get => Value;
            set => Value = value.TryConvertToBoolean();
        }
    }
}
