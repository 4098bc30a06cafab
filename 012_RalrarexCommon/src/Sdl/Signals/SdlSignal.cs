using System;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Sdl.Signals;

/// <summary>
/// The value of a variable of an SDL sensor as a signal: Update reads the variable from the device
/// and passes its value on as a sample, converted into the signal's type; a read that fails makes
/// the signal invalid. The signal is active while the variable is readable.
/// </summary>
public class SdlSignal<TSignal, TVariable> : Signal<TSignal>, ISdlSignal
{
    private readonly ISensorVariable<TVariable> _variable;
    private readonly Func<TVariable, TSignal> _convert;

    public SdlSignal(ISensorVariable<TVariable> variable, ISignalSource source, Func<TVariable, TSignal> convert)
        : base(variable.Id, variable.Item?.Name ?? variable.Id, source)
    {
        _variable = variable;
        _convert = convert;
        IsActive = variable.IsReadable;
    }

    public void Update()
    {
        _variable.ReadFromDevice();
        if (_variable.State.Type != VariableState.SyncWithDevice)
        {
            IsValid = false;
            return;
        }

        OnNextValue(new Sample<TSignal>(_convert(_variable.Value), DateTime.Now));
    }
}
