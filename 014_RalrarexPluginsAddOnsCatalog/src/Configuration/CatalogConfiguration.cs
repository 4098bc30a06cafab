/*
 * Configuration object stored under the location "Catalog" that keeps the time of the last catalog
 * update check and a list of product ids marked as new.
 */
using Ralrarex.Common.Configuration;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ralrarex.Plugins.AddOns.Catalog.Configuration
{
    [Guid("703E8073-DC60-4521-967E-9015478F05A6")]
    public class CatalogConfiguration : IConfigurationObject
    {
        public static string Location => "Catalog";

        public DateTime LastCatalogUpdateCheck { get; set; }

        public IList<int> NewProductIds { get; set; }
    }
}
