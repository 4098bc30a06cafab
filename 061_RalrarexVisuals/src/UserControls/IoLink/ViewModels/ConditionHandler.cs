/*
 * Decides whether an element tied to a Condition is visible by comparing the condition's byte
 * value with the current value of a sensor variable. The constructor subscribes to the variable's
 * PropertyChanged event, and each Value change becomes a change notification for IsVisible, so
 * bound views read it again. Dispose removes that subscription and must be called once the handler
 * is no longer needed, or the variable keeps it referenced.
 */
using System;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.Reference;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public class ConditionHandler : PropertyChangedBase, IDisposable
    {
        private readonly Condition _condition;
        private readonly ISensorVariable _variable;

        /// <summary>
        /// The typed overloads below share this constructor, so public callers can only pass bool?,
        /// ulong? or long? variables.
        /// </summary>
        protected ConditionHandler(Condition condition, ISensorVariable variable)
        {
            _condition = condition;
            _variable = variable;
            _variable.PropertyChanged += Variable_PropertyChanged;
        }

        public ConditionHandler(Condition condition, ISensorVariable<bool?> variable) : this(condition, (ISensorVariable)variable)
        {
        }

        public ConditionHandler(Condition condition, ISensorVariable<ulong?> variable) : this(condition, (ISensorVariable)variable)
        {
        }

        public ConditionHandler(Condition condition, ISensorVariable<long?> variable) : this(condition, (ISensorVariable)variable)
        {
        }

        public bool IsVisible => EvaluateCondition();

        public void Dispose()
        {
            _variable.PropertyChanged -= Variable_PropertyChanged;
        }

        private void Variable_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ISensorVariable<object>.Value))
                NotifyOfPropertyChange(nameof(IsVisible));
        }

        /// <summary>
        /// Maps the value to a byte, with true as 1 and false as 0, and returns false for null or
        /// for integers outside 0..255. For example, long 300 hides the element, while 3 shows it
        /// only when the condition's value is 3.
        /// </summary>
        private bool EvaluateCondition()
        {
            byte value = 0;

            if (_variable is ISensorVariable<bool?> variable1)
            {
                if (variable1.Value == true)
                    value = 1;
                else if (variable1.Value == false)
                    value = 0;
                else
                    return false;
            }

            if (_variable is ISensorVariable<ulong?> variable2)
            {
                if (!variable2.Value.HasValue)
                    return false;

                if (variable2.Value > 255)
                    return false;

                if (variable2.Value < 0)
                    return false;

                value = (byte) variable2.Value.Value;
            }

            if (_variable is ISensorVariable<long?> variable3)
            {
                if (!variable3.Value.HasValue)
                    return false;

                if (variable3.Value > 255)
                    return false;

                if (variable3.Value < 0)
                    return false;

                value = (byte) variable3.Value.Value;
            }

            return _condition.Value == value;
        }
    }
}
