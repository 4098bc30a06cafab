using System.IO;
using System.Reflection;
using System.Windows;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Looks up the program's shared WPF resources (the application's resource dictionaries), and
    /// reads text files embedded in an assembly.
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

        /// <summary>
        /// The text of the embedded resource of that name; throws when the assembly has none.
        /// </summary>
        public static string ReadResourceFile(Assembly assembly, string resourceName)
        {
            using var stream = assembly.GetManifestResourceStream(resourceName)
                               ?? throw new FileNotFoundException($"No embedded resource {resourceName} in {assembly.GetName().Name}.");
            using var reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }
    }
}
