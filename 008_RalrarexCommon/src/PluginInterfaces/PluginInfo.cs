/*
 * Immutable description of a plugin: its names, version, category and fully qualified name. The
 * activation service uses the fully qualified name as its identity, and the JSON storage rebuilds
 * instances through the constructor.
 */
using System;

namespace Ralrarex.Common.PluginInterfaces
{
    public class PluginInfo
    {
        public PluginInfo(string name, string uniqueName, Version version, string category, string fullyQualifiedName)
        {
            Name = name;
            UniqueName = uniqueName;
            Version = version;
            Category = category;
            FullyQualifiedName = fullyQualifiedName;
        }

        public string Name { get; }
        public string UniqueName { get; }
        public Version Version { get; }
        public string Category { get; }
        public string FullyQualifiedName { get; }
    }
}
