using System;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// An exception whose message is meant to be shown to the user as it is.
    /// </summary>
    public class ExceptionWithUserFriendlyMessage : Exception
    {
        public ExceptionWithUserFriendlyMessage(string message) : base(message)
        {
        }
    }
}
