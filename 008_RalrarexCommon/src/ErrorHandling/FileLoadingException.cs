using System;

namespace Ralrarex.Common.ErrorHandling
{
    /// <summary>
    /// A file the user chose that cannot be loaded, with the reason to show.
    /// </summary>
    public class FileLoadingException : Exception
    {
        public FileLoadingException(string message, Exception inner = null)
            : base(message, inner)
        {
        }
    }
}
