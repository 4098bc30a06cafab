/*
 * Exception type that passes an optional message and inner cause straight to Exception.
 */
using System;

namespace Ralrarex.Common.Configuration.Exceptions
{
    public class ConfigurationWrongDataTypeException : Exception
    {
        /// <summary>
        ///     Inheriting constructor
        /// </summary>
        public ConfigurationWrongDataTypeException(string message = null, Exception inner = null)
            : base(message, inner)
        {
        }
    }
}
