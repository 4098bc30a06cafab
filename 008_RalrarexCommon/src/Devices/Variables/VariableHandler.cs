using System;

namespace Ralrarex.Common.Devices.Variables;

/// <summary>
/// The three handlers a sensor variable built on it uses: its default value, a read from the
/// device and a write to the device.
/// </summary>
public class VariableHandler<T>
{
    private readonly Func<T> _getDefaultValueHandler;
    private readonly Func<T> _readValueHandler;
    private readonly Action<T> _writeValueHandler;

    public VariableHandler(Func<T> getDefaultValueHandler, Func<T> readValueHandler, Action<T> writeValueHandler)
    {
        _getDefaultValueHandler = getDefaultValueHandler;
        _readValueHandler = readValueHandler;
        _writeValueHandler = writeValueHandler;
    }

    public T GetDefaultValue() => _getDefaultValueHandler();

    public T ReadValue() => _readValueHandler();

    public void WriteValue(T value) => _writeValueHandler(value);
}
