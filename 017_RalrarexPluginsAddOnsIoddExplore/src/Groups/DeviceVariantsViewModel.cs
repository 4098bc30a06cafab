/*
 * Builds the "Device Variants" group, which is shown only for IODD info documents. When the
 * current item changes, the group reads the device variant list from the selected entry's IODD. It
 * wraps each variant in a small view model that looks up its name, description and symbol image
 * through that IODD. The group keeps the last IODD in a field and rebuilds its collection on every
 * update.
 */
using System;
using System.Collections.ObjectModel;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.IoddExplorer.Docs;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups
{
    public sealed class DeviceVariantsViewModel : GroupContentViewModelBase
    {
        private Iodd _iodd;

        public DeviceVariantsViewModel()
        {
            SortingIndex = 4;
        }

        public override string DisplayName => "Device Variants";

        public ObservableCollection<DeviceVariantViewModel> VariantViewModels { get; set; } = new ObservableCollection<DeviceVariantViewModel>();

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is IoddInfoDocViewModel;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            // Any item that is not an IoddEntryViewModel yields null here, so the list stays empty
            // below.
            _iodd = (item as IoddEntryViewModel)?.IoddIndexInfo.Iodd;

            // The list is cleared before the checks, so a missing or unreadable IODD never leaves
            // the variants of the previous item on screen.
            VariantViewModels.Clear();

            if (_iodd == null)
            {
                return;
            }

            IODevice ioDevice;
            // Reading IoDevice may throw; any exception is swallowed and the group simply shows no
            // variants.
            try
            {
                ioDevice = _iodd.IoDevice;
            }
            catch
            {
                return;
            }

            foreach (var variant in ioDevice.ProfileBody.DeviceIdentity.DeviceVariantCollection.DeviceVariant)
            {
                VariantViewModels.Add(new DeviceVariantViewModel(_iodd, variant));
            }
        }
    }

    public class DeviceVariantViewModel
    {
        private readonly Iodd _iodd;
        private readonly DeviceVariantT _variant;

        public DeviceVariantViewModel(Iodd iodd, DeviceVariantT variant)
        {
            if (iodd == null)
            {
                throw new ArgumentNullException(nameof(iodd));
            }

            if (variant == null)
            {
                throw new ArgumentNullException(nameof(variant));
            }

            _iodd = iodd;
            _variant = variant;
        }

        /// <summary>
        /// Image, Name and Description are looked up through the IODD on every read and are not
        /// stored; Id only prefixes the raw product ID.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage Image => _iodd.ReadAssetValue(_variant.deviceSymbol);
        public string Name => _iodd.ReadValue(_variant.Name);
        public string Id => "Product ID: " + _variant.productId;
        public string Description => _iodd.ReadValue(_variant.Description);
    }
}
