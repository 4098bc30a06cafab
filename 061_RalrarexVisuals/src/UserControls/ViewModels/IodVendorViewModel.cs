/*
 * Bindable holder for a vendor logo and a vendor Uri; each setter raises a change notification for
 * its own property.
 */
using System;
using System.Windows.Media.Imaging;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class IodVendorViewModel : PropertyChangedBase
    {
        private BitmapImage _vendorLogo;
        private Uri _vendorUrl;

        public IodVendorViewModel()
        {
        }

        public BitmapImage VendorLogo
        {
            get => _vendorLogo;
            set
            {
                _vendorLogo = value;
                NotifyOfPropertyChange(() => VendorLogo);
            }
        }

        public Uri VendorUrl
        {
            get => _vendorUrl;
            set
            {
                _vendorUrl = value;
                NotifyOfPropertyChange(() => VendorUrl);
            }
        }

        /// <summary>
        /// Resets both values to null through the setters, so bound views receive two change
        /// notifications.
        /// </summary>
        public void Clear()
        {
            VendorLogo = null;
            VendorUrl = null;
        }
    }
}
