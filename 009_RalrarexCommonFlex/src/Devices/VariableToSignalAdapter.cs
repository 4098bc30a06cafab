using System;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Flex.Devices
{
    /// <summary>
    /// Shows a sensor variable as a signal: each value the variable gets is a sample, converted to
    /// the signal's type. The signal is active while the variable is readable.
    /// </summary>
    public class VariableToSignalAdapter<TSignal, TVariable> : Signal<TSignal>
    {
        public VariableToSignalAdapter(ISensorVariable<TVariable> variable, Func<TVariable, TSignal> convert)
            : base(variable.Id, variable.Item?.Name ?? variable.Id, null)
        {
            IsActive = variable.IsReadable;
            variable.ValueChanged += (sender, args) => OnNextValue(new Sample<TSignal>(convert(variable.Value), DateTime.Now));
        }
    }
}
