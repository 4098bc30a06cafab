/*
 * Shared failure type that both parameter accessors raise, so the view model catches one type.
 */
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric
{
    public class ParameterAccessFailedException : Exception
    {
        public ParameterAccessFailedException(string message) : base(message)
        {
        }
    }
}
