/*
 * Exception raised for failed backend responses; it keeps the HTTP status code alongside an
 * optional message taken from the response body.
 */
using System;
using System.Net;

namespace Ralrarex.Backend.Client
{
    public class BackendException : Exception
    {
        public BackendException(HttpStatusCode statusCode)
        {
            StatusCode = statusCode;
        }

        public BackendException(HttpStatusCode statusCode, string errorMessage) : base(errorMessage)
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; }
    }
}
