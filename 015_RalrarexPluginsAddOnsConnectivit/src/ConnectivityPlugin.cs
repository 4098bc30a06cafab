/*
 * Acts as the add-on's plugin entry point. It adds its own assembly and the assembly defining
 * IDashboardViewModel to Caliburn.Micro's assembly source, and it provides the plugin's WPF
 * resource dictionary.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity
{
    public class ConnectivityPlugin : AddOnBase, IResourceProvider
    {
	    public override string PluginDisplayName => "Engineering Suite";

		public ConnectivityPlugin()
		{
            // Caliburn.Micro locates views for view models among the assemblies in AssemblySource,
            // so these two additions let it search this assembly and the dashboard's.
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(ConnectivityPlugin)));
            AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(IDashboardViewModel)));
        }

        /// <summary>
        /// Returns one dictionary, loaded from the "Connectivity" resource URI and wrapped under
        /// the key "ConnectivityPlugin", which ConnectivityModule uses to look up its icon.
        /// </summary>
        public IEnumerable<IResourceDictionary> GetResources()
        {
            var resourceDictionary = new ResourceDictionary
            {
                Source = new Uri(ResourceManager.GetResourceUri("Connectivity"), UriKind.RelativeOrAbsolute)
            };
            return new List<IResourceDictionary> {new ResourceDictionaryWrapper("ConnectivityPlugin", resourceDictionary)};
        }
    }
}
