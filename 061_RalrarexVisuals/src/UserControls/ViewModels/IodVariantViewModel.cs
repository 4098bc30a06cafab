/*
 * Read-only view of one device variant from an IODD. Name, description and symbol image are read
 * through the Iodd on each property access rather than stored. ShortName falls back to the product
 * Id when the name is null, empty or whitespace.
 */
using System;
using System.Windows.Media.Imaging;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class IodVariantViewModel
    {
        private readonly Iodd _iodd;
        private readonly DeviceVariantT _xVariant;

        public IodVariantViewModel(Iodd iodd, DeviceVariantT xVariant)
        {
            // Both arguments are required because every property dereferences one or both of them
            // later.
            if (iodd == null) throw new ArgumentNullException(nameof(iodd));
            if (xVariant == null) throw new ArgumentNullException(nameof(xVariant));

            _iodd = iodd;
            _xVariant = xVariant;
        }

        public BitmapImage Image => _iodd.ReadAssetValue(_xVariant.deviceSymbol);
        public string Name => _iodd.ReadValue(_xVariant.Name);
        public string Id => _xVariant.productId;
        public string Description => _iodd.ReadValue(_xVariant.Description);
        public string ShortName
        {
            get
            {
                var name = Name;
                if (string.IsNullOrWhiteSpace(name))
                    name = Id;

                return name;
            }
        }
    }
}
