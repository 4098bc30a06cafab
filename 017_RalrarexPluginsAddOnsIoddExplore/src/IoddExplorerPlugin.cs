/*
 * Add-on entry point that makes its assembly visible to Caliburn.Micro and exposes a single WPF
 * resource dictionary for the add-on's visuals.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.AddOns.IoddExplorer
{
    public class IoddExplorerPlugin : AddOnBase, IResourceProvider
    {
        public IoddExplorerPlugin()
        {
            // Adding the assembly lets Caliburn.Micro's view and view model lookup find the types
            // declared here.
            Caliburn.Micro.AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(IoddExplorerPlugin)));
        }

        public override string PluginDisplayName => "IODD Manager";

        public IEnumerable<IResourceDictionary> GetResources()
        {
            var document = new ResourceDictionary
            {
                Source = new Uri(ResourceManager.GetResourceUri("IoddExplorer"), UriKind.RelativeOrAbsolute)
            };

            // The wrapper name IoddExplorerPlugin is the key the module uses to fetch its icon
            // from this dictionary.
            return new List<IResourceDictionary>()
            {
                new ResourceDictionaryWrapper("IoddExplorerPlugin", document),
            };
        }
    }
}
