using System;

namespace Ralrarex.Common.Configuration.Exceptions
{
    /// <summary>
    /// A configuration file that cannot be read as one (no JSON).
    /// </summary>
    public class ConfigurationCorruptException : Exception
    {
        public ConfigurationCorruptException(string message = null, Exception inner = null)
            : base(message, inner)
        {
        }
    }
}
