using System;
using Newtonsoft.Json.Serialization;

namespace Ralrarex.Common.Configuration
{
    /// <summary>
    /// Interface for configuration errors during deserialization process.
    /// </summary>
    public interface IConfigurationErrorHandler
    {
        /// <summary>
        /// Type that is handled by this error handler.
        /// </summary>
        Type HandledType { get; }

        /// <summary>
        /// Attempt to handle errors during deserialization.
        /// </summary>
        /// <param name="errorObject">object that contains the error. This may be the root object or a nested object structure.</param>
        /// <param name="errorContext">context of the error.</param>
        void Handle(object errorObject, ErrorContext errorContext);
    }
}
