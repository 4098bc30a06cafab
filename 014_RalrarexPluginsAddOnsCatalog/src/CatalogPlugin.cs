/*
 * Entry point of the catalog add-on: it registers its own assembly with Caliburn.Micro so views
 * there can be located, and it supplies one resource dictionary under the key "CatalogPlugin",
 * which CatalogModule reads its icon from.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Resources;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Catalog;

public class CatalogPlugin : AddOnBase, IResourceProvider
{
    public override string PluginDisplayName { get; } = "Product Catalog";
    public override int PluginMajorVersion { get; } = 1;

    public override int PluginMinorVersion { get; }

    public CatalogPlugin()
    {
        AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(CatalogPlugin)));
    }

    public IEnumerable<IResourceDictionary> GetResources()
    {
        // The dictionary's Source is the URI that ResourceManager gives for "Catalog", accepted as
        // either relative or absolute.
        ResourceDictionary resourceDictionary = new ResourceDictionary
        {
            Source = new Uri(
                ResourceManager.GetResourceUri("Catalog"),
                UriKind.RelativeOrAbsolute)
        };
        return new List<IResourceDictionary>
        {
            new ResourceDictionaryWrapper("CatalogPlugin", resourceDictionary)
        };
    }
}
