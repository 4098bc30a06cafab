using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.ConditionHandling;

/// <summary>
/// Generic validator that allows to compare firmware file values against string condition results from the condition value reader,
/// such like product type (on camera as well as in UpdaterLibrary as condition value reader).
/// </summary>
public abstract class StringConditionValidator : IConditionValidator
{
    private readonly Func<string> _valueReader;

    private readonly string _conditionName;

    protected StringConditionValidator(string conditionName, Func<string> valueReader)
    {
        _valueReader = valueReader;
        _conditionName = conditionName;
    }

    public string Type => _conditionName;

    public bool Validate(object arg)
    {
        // Accepts any sequence whose items are all strings, such as a list from the firmware file;
        // an empty list passes this check but then matches nothing, so Validate returns false.
        if (arg is IEnumerable<object> { } enumeration && enumeration.All(a => a is string))
        {
            // The device value is read on every call, so it is never cached between validations.
            var actualValue = _valueReader();
            var expectedValues = enumeration.Select(a => (string)a);
            return expectedValues.Contains(actualValue);

        }
        // A single string or any non-string item is rejected here rather than treated as a
        // mismatch.
        throw new ArgumentException(Type + ": string value expected");
    }
}
