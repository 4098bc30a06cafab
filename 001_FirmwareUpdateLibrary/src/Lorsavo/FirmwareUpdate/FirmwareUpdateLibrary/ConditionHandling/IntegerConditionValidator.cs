/*
 * Base class for conditions that pass when a device value, read as uint through the supplied
 * delegate, appears in a list of allowed values.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.ConditionHandling;

public abstract class IntegerConditionValidator : IConditionValidator
{
    private readonly Func<uint> _valueReader;
    private readonly string _conditionName;

    protected IntegerConditionValidator(string conditionName, Func<uint> valueReader)
    {
        _valueReader = valueReader;
        _conditionName = conditionName;
    }

    public string Type => _conditionName;

    /// <summary>
    /// Every element must parse as uint or an ArgumentException is thrown. For example, allowed
    /// "3","4" with a reader returning 4 gives true. An empty list gives false, because All accepts
    /// it and Contains finds nothing.
    /// </summary>
    public bool Validate(object arg)
    {
        if (arg is IEnumerable<object> values && values.All(value => uint.TryParse(value.ToString(), out _)))
        {
            var allowedValues = values.Select(value => uint.Parse((string)value));
            var actualValue = _valueReader();
            return allowedValues.Contains(actualValue);
        }

        throw new ArgumentException(Type + StringTable.bj(29389));
    }
}
