using System.Collections;
using System.Windows;

namespace Ralrarex.Common.Resources
{
    /// <summary>
    /// A plugin's resource dictionary under the name the plugin looks its resources up by; it is a
    /// dictionary itself, with the plugin's merged in, so the program merges it into its own.
    /// </summary>
    public class ResourceDictionaryWrapper : ResourceDictionary, IResourceDictionary
    {
        public ResourceDictionaryWrapper(string assemblyId, ResourceDictionary resourceDictionary)
        {
            AssemblyId = assemblyId;
            MergedDictionaries.Add(resourceDictionary);
        }

        public IDictionary Dictionary => this;

        public string AssemblyId { get; }
    }
}
