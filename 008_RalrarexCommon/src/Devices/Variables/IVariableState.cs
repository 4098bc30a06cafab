/*
 * Variable state reduced to its VariableState kind.
 */
namespace Ralrarex.Common.Devices.Variables;

public interface IVariableState
{
    VariableState Type { get; }      
}
