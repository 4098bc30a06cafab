/*
 * Variable state that also carries the failure exception and its text.
 */
using System;

namespace Ralrarex.Common.Devices.Variables;

public interface IVariableErrorState : IVariableState
{
    Exception Error { get; }
    string ErrorText { get; }
}
