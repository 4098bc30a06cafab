using System.Windows;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Looks up the program's shared WPF resources (the application's resource dictionaries).
    /// </summary>
    public static partial class Resource
    {
        /// <summary>
        /// The resource stored under the key; throws ResourceReferenceKeyNotFoundException when no
        /// dictionary of the application holds it.
        /// </summary>
        public static object FindResource(object key)
        {
            return Application.Current.FindResource(key);
        }
    }
}
