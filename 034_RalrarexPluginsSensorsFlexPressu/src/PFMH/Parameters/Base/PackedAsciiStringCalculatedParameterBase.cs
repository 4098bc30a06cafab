using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;

/// <summary>
/// The text of a string the device keeps in HART packed ASCII characters (space to underscore,
/// upper case), read from its source up to the first NUL without the trailing space padding. A text
/// written is made packed ASCII (<see cref="PackedAsciiHelper"/>) before it goes to the source; of
/// the source's length, the reserved characters stay unused, and where only some characters are
/// usable, the rest is NUL.
/// </summary>
public abstract class PackedAsciiStringCalculatedParameterBase<TSourceParameter> : CalculatedStringParameterDecoratorBase
    where TSourceParameter : IStringParameter
{
    private readonly int _reservedCharacters;
    private readonly uint? _usableCharacters;

    protected PackedAsciiStringCalculatedParameterBase(CalculatedStringParameter parameter, int reservedCharacters,
        uint? usableCharacters = null) : base(parameter)
    {
        _reservedCharacters = reservedCharacters;
        _usableCharacters = usableCharacters;
        parameter.CalcValueFunc = CalcValue;
        parameter.CalcMaxLengthFunc = CalcMaxLength;
        parameter.WriteValueAction = WriteValue;
    }

    private TSourceParameter Source => GetSourceParameter<TSourceParameter>();

    private string CalcValue(ICollection<IDeviceParameter> sources)
    {
        var value = Source.Value;
        if (value == null)
        {
            return null;
        }

        var end = value.IndexOf('\0');
        return (end < 0 ? value : value.Substring(0, end)).TrimEnd(' ');
    }

    private int CalcMaxLength(ICollection<IDeviceParameter> sources)
    {
        var sourceLength = Source.GetMaxLength();
        if (sourceLength == int.MaxValue)
        {
            return _usableCharacters.HasValue ? (int)_usableCharacters.Value : int.MaxValue;
        }

        var maxLength = sourceLength - _reservedCharacters;
        return _usableCharacters.HasValue && _usableCharacters.Value < maxLength ? (int)_usableCharacters.Value : maxLength;
    }

    private void WriteValue(ICollection<IDeviceParameter> sources, string value)
    {
        var sourceLength = Source.GetMaxLength();
        // Padding to a length needs a bounded source.
        Source.Value = PackedAsciiHelper.ToPackedAscii(value, sourceLength,
            sourceLength == int.MaxValue ? null : _usableCharacters);
    }
}
