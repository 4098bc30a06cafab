/*
 * Sorts a plugin type into a display category by checking which plugin interfaces it implements.
 * The checks run in a fixed order and the first match wins, so a type that implements more than
 * one of these interfaces gets the earliest category. A type that matches none is "uncategorized".
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.PluginInterfaces.Sensor;
using System.Linq;

namespace Ralrarex.Common.PluginInterfaces
{
    public class DefaultPluginCategorizer : IPluginCategorizer
    {
        public string Categorize(System.Type pluginType)
        {
            // This check comes first, so a type that is both an IO-Link master and an add-on is
            // filed under "IO-Link Masters". GetInterfaces also returns interfaces the type
            // inherits.
            if (pluginType.GetInterfaces().Any(type => type == typeof(IIoLinkMasterPlugin)))
            {
                return "IO-Link Masters";
            }

            if (pluginType.GetInterfaces().Any(type => type == typeof(IAddOn)))
            {
                return "Addons";
            }

            if (pluginType.GetInterfaces().Any(type => type == typeof(ISensorPlugin)))
            {
                return "Devices";
            }

            return "uncategorized";
        }
    }
}
