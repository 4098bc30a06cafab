/*
 * Combines a product's feature summary with its technical data groups for a device view. The
 * product id it exposes is the article number taken from the features view model, while Id is the
 * catalog entry's numeric id.
 */
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;
using Caliburn.Micro;
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.AddOns.Catalog.Docs
{
    public class DeviceViewModel : PropertyChangedBase, IDeviceViewModel
    {
        public DeviceFeaturesViewModel DeviceFeaturesVm { get; }

        public IEnumerable<TechnicalDataViewModel> TechnicalDataGroups { get; }

        public int Id { get; }

        public string ProductId => DeviceFeaturesVm.ArticleNumber;

        public DeviceViewModel(ProductInfo entry, ICatalogManager catalogManager, IFeatureBuilder featureBuilder)
        {
            // Any null argument throws before anything is built, and the exception carries no
            // parameter name.
            if (entry == null || catalogManager == null || featureBuilder == null)
            {
                throw new ArgumentNullException();
            }

            Id = entry.Id;
            DeviceFeaturesVm = new DeviceFeaturesViewModel(entry, catalogManager, featureBuilder);
            TechnicalDataGroups = CreateTechnicalDataGroups(entry);
        }

        private IEnumerable<TechnicalDataViewModel> CreateTechnicalDataGroups(ProductInfo entry)
        {
            var groups = new List<TechnicalDataViewModel>();
            foreach (var group in entry.GetTechnicalDataGroups())
            {
                // No language is passed, so each group is read in the default language 1.
                var viewModel = new TechnicalDataViewModel(entry, group.Key, group.Value);
                // Groups that produce no entries are dropped. For example, a group whose
                // attributes have no label or value in language 1 never appears.
                if (viewModel.Entries.Count > 0)
                {
                    groups.Add(viewModel);
                }
            }

            return groups;
        }
    }
}
