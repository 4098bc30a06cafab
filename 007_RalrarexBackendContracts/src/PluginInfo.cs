/*
 * Describes a plugin by category, name, description and version, all as plain strings.
 */
namespace Ralrarex.Backend.Contracts
{
    public class PluginInfo
    {
        public string Category { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Version { get; set; }
    }
}
