using System;

namespace Ralrarex.Common.ErrorHandling
{
    /// <summary>
    /// Thrown by a view whose data context is not the view model it is made for.
    /// </summary>
    public class InvalidDataContextException : Exception
    {
        public InvalidDataContextException(string expectedDataContext)
            : base($"The data context of the view is no {expectedDataContext}.")
        {
            ExpectedDataContext = expectedDataContext;
        }

        public string ExpectedDataContext { get; }
    }
}
