using System;
using System.ComponentModel;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.DeviceMenu;

/// <summary>
/// A menu item (or a process data layout) shown while a parameter of the device holds a value,
/// as an IODD condition names it: the variable, its subindex (0 for the whole variable) and the
/// value.
/// </summary>
public class ParameterValueCondition : ICondition
{
    public ParameterValueCondition(string variableId, byte subIndex, int value)
    {
        VariableId = variableId;
        SubIndex = subIndex;
        Value = value;
    }

    public string VariableId { get; }

    public byte SubIndex { get; }

    public int Value { get; }

    /// <summary>
    /// False when the sensor has no boolean or integer variable of this id; an element of a
    /// record or array is looked up as "&lt;id&gt;_SubIndex&lt;n&gt;".
    /// </summary>
    public bool TryCreateConditionHandler(ISensor sensor, out IConditionHandler conditionHandler)
    {
        conditionHandler = null;
        var variableId = SubIndex == 0 ? VariableId : $"{VariableId}_SubIndex{SubIndex}";
        var variable = sensor?.Variables?.GetVariable<ISensorVariable>(variableId);
        if (variable is not (ISensorVariable<bool?> or ISensorVariable<long?> or ISensorVariable<ulong?>))
        {
            return false;
        }

        conditionHandler = new ParameterValueConditionHandler(this, variable);
        return true;
    }
}

/// <summary>
/// Follows the variable of a parameter value condition: fulfilled while the variable holds the
/// condition's value (a boolean as 1 or 0); no value, or one outside 0..255, does not fulfil it.
/// </summary>
public class ParameterValueConditionHandler : IConditionHandler
{
    private readonly ParameterValueCondition _condition;
    private readonly ISensorVariable _variable;

    public ParameterValueConditionHandler(ParameterValueCondition condition, ISensorVariable variable)
    {
        _condition = condition;
        _variable = variable;
        _variable.ValueChanged += Variable_ValueChanged;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public bool IsConditionFulfilled
    {
        get
        {
            long? value = _variable switch
            {
                ISensorVariable<bool?> { Value: { } boolValue } => boolValue ? 1 : 0,
                ISensorVariable<long?> longVariable => longVariable.Value,
                ISensorVariable<ulong?> { Value: <= 255 } ulongVariable => (long)ulongVariable.Value.Value,
                _ => null
            };

            return value is >= 0 and <= 255 && value == _condition.Value;
        }
    }

    public void Dispose()
    {
        _variable.ValueChanged -= Variable_ValueChanged;
    }

    private void Variable_ValueChanged(object sender, ValueChangedEventArgs e)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsConditionFulfilled)));
    }
}
