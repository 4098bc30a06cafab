/*
 * Mutable pair of a variable id and its untyped value.
 */
namespace Ralrarex.Common.Flex.Utils;

public class FlexIdentityVariableValuePair(string variableId, object value)
{
    public string VariableId { get; set; } = variableId;

    public object Value { get; set; } = value;
}
