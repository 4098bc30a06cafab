/*
 * Signals that a bulk parameter operation left some variables in error.
 */
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups;

public class ParameterOperationErrorsException : Exception
{
    public ParameterOperationErrorsException(string message)
        : base(message)
    {
    }
}
