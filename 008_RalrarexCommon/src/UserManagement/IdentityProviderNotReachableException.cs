using System;

namespace Ralrarex.Common.UserManagement
{
    /// <summary>
    /// Thrown by a sign-in when the identity provider's service cannot be reached.
    /// </summary>
    public class IdentityProviderNotReachableException : Exception
    {
        public IdentityProviderNotReachableException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }
}
