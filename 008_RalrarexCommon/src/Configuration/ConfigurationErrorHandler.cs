using System;
using Newtonsoft.Json.Serialization;

namespace Ralrarex.Common.Configuration
{
    /// <summary>
    /// Handles the errors met while reading an object of the handled type with the given action
    /// (which marks those it settles as handled).
    /// </summary>
    public class ConfigurationErrorHandler : IConfigurationErrorHandler
    {
        private readonly Action<object, ErrorContext> _handle;

        public ConfigurationErrorHandler(Type handledType, Action<object, ErrorContext> handle)
        {
            HandledType = handledType;
            _handle = handle;
        }

        public Type HandledType { get; }

        public void Handle(object errorObject, ErrorContext errorContext)
        {
            _handle(errorObject, errorContext);
        }
    }
}
