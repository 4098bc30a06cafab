/*
 * Lists the device variants of an IODD and tracks which one matches a product id.
 * BuildDeviceVariantItems appends one view model per variant and sets the current variant. Setting
 * ProductId afterwards selects the variant with that Id and records whether it was found. Because
 * building only appends, call Clear before building from another IODD, and set ProductId after
 * building.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class IodVariantItemsViewModel : PropertyChangedBase
    {
        private IodVariantViewModel _currentDeviceVariant;
        private ObservableCollection<IodVariantViewModel> _deviceVariants = new ObservableCollection<IodVariantViewModel>();
        private bool _isDeviceVariantKnown;
        private string _productId;

        public IodVariantItemsViewModel()
        {
        }

        public ObservableCollection<IodVariantViewModel> DeviceVariants
        {
            get => _deviceVariants;
            private set
            {
                _deviceVariants = value;
                NotifyOfPropertyChange(() => DeviceVariants);
            }
        }

        public IodVariantViewModel CurrentDeviceVariant
        {
            get => _currentDeviceVariant;
            set
            {
                _currentDeviceVariant = value;
                NotifyOfPropertyChange(() => CurrentDeviceVariant);
            }
        }

        public bool IsDeviceVariantKnown
        {
            get => _isDeviceVariantKnown;
            set
            {
                _isDeviceVariantKnown = value;
                NotifyOfPropertyChange(() => IsDeviceVariantKnown);
            }
        }

        public string ProductId
        {
            get => _productId;
            set
            {
                _productId = value;
                NotifyOfPropertyChange(() => ProductId);
                // Example: with variants "10" and "42", ProductId "42" selects the second and
                // marks it known. "99" marks it unknown and falls back to the first variant, or to
                // null when the list is empty.
                CurrentDeviceVariant = DeviceVariants.Find(variantVm => variantVm.Id == ProductId);
                IsDeviceVariantKnown = CurrentDeviceVariant != null;
                if (!IsDeviceVariantKnown)
                    CurrentDeviceVariant = DeviceVariants.FirstOrDefault();
            }
        }

        public void Clear()
        {
            // Only the list is emptied; CurrentDeviceVariant, ProductId and IsDeviceVariantKnown
            // keep their values.
            DeviceVariants.Clear();
        }

        public void BuildDeviceVariantItems(Iodd iodd)
        {
            // A null IODD leaves the list and the selection unchanged.
            if (iodd == null)
                return;

            foreach (DeviceVariantT xmlVariant in iodd.IoDevice.ProfileBody.DeviceIdentity.DeviceVariantCollection.DeviceVariant.SaveIterate())
                DeviceVariants.Add(new IodVariantViewModel(iodd, xmlVariant));

            CurrentDeviceVariant = DeviceVariants.FirstOrDef();
        }
    }
}
