using System;

namespace Ralrarex.Common.ErrorHandling
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The innermost exception of the chain, or the exception itself when it has none.
        /// </summary>
        public static Exception GetMostInnerException(this Exception exception)
        {
            while (exception?.InnerException != null)
            {
                exception = exception.InnerException;
            }

            return exception;
        }
    }
}
