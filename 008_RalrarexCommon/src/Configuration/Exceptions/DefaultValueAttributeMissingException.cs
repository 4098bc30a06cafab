/*
 * Exception type whose one constructor hands its message and inner exception to the base class
 * unchanged.
 */
using System;

namespace Ralrarex.Common.Configuration.Exceptions
{
    public class DefaultValueAttributeMissingException : Exception
    {
        /// <summary>
        ///     Inheriting constructor
        /// </summary>
        public DefaultValueAttributeMissingException(string message = null, Exception inner = null)
            : base(message, inner)
        {
        }
    }
}
