using System.Collections.Generic;
using System.Windows;
using Ralrarex.Common.Resources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard
{
    public class DashboardResources : IResourceProvider
    {
        /// <summary>
        /// Returns one dictionary under the key "Connectivity.Dashboard". Its source is a pack URI
        /// into this assembly (where the dashboard's files lie under Dashboard), so the XAML must be
        /// built as a resource with this path.
        /// </summary>
        public IEnumerable<IResourceDictionary> GetResources()
        {
            var list = new List<IResourceDictionary>();
            string dashboardUri = "pack://application:,,,/Ralrarex.Plugins.AddOns.Connectivity;component/Dashboard";
            list.Add(new ResourceDictionaryWrapper("Connectivity.Dashboard", new ResourceDictionary()
            {
                Source = new System.Uri($"{dashboardUri}/Resources/IndicatorResources.xaml", System.UriKind.RelativeOrAbsolute)
            }));
            return list;
        }
    }
}
