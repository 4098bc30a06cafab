/*
 * Signals that the token source returned a null or empty access token.
 */
using System;

namespace Ralrarex.Backend.Client
{
    public class InvalidAccessTokenException : Exception
    {
        public InvalidAccessTokenException(string message) : base(message)
        {

        }
    }
}
