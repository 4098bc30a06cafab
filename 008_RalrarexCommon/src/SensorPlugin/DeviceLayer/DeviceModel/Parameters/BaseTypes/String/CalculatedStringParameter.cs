/*
 * Holds a text value that is recomputed from the source parameters on every read and written back
 * through a delegate, after which dependent parameters are updated. An optional delegate bounds
 * its length.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String
{
    /// <summary>
    /// Text parameter calculated from its source parameters; writes go to WriteValueAction.
    /// </summary>
    public class CalculatedStringParameter : CalculatedParameterBase, IStringParameter
    {
        public Func<ICollection<IDeviceParameter>, string> CalcValueFunc { get; set; }

        public Action<ICollection<IDeviceParameter>, string> WriteValueAction { get; set; }

        /// <summary>
        /// When null, the length is not bounded.
        /// </summary>
        public Func<ICollection<IDeviceParameter>, int> CalcMaxLengthFunc { get; set; }

        public string Value
        {
            // Nothing is cached, so each read calls CalcValueFunc again. With no CalcValueFunc the
            // value is null.
            get => CalcValueFunc?.Invoke(Sources);
            set
            {
                // Without a write action the assignment is dropped and dependent parameters are
                // not updated.
                if (WriteValueAction == null)
                {
                    return;
                }

                WriteValueAction(Sources, value);
                // Runs only when WriteValueAction returns normally; if it throws, the dependents
                // are not updated.
                UpdateDependentParameters();
            }
        }

        public override object ValueObject
        {
            get => Value;
            // Null stays null; any other object goes through ToString, so 42 is written as "42".
            set => Value = value?.ToString();
        }

        public int GetMaxLength()
        {
            // With no function the result is int.MaxValue, so this never fails for lack of a
            // delegate.
            return CalcMaxLengthFunc?.Invoke(Sources) ?? int.MaxValue;
        }
    }
}
