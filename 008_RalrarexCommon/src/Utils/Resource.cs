using System.IO;
using System.Reflection;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Reads text files embedded in an assembly.
    /// </summary>
    public static class Resource
    {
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
