using System;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    // We work with a view model and its properties in order gain freedom in changing content and layout of a PDO configuration.
    // Property CanExecute allows us to decide if the button will be visible at all.
    // Property DisplayName allows us to rename button as desired, but we don't need a view model per example.
    public class AddToTxPdoButtonViewModel : Screen, IDisposable
    {
        private readonly Func<PdoMappingItemViewModel> _getItemToAddFunc;
        private readonly TxPdoConfigurationViewModel _txPdoConfigurationViewModel;

        public AddToTxPdoButtonViewModel(TxPdoConfigurationViewModel txPdoConfigurationViewModel,
            Func<PdoMappingItemViewModel> getItemToAddFunc)
        {
            _txPdoConfigurationViewModel = txPdoConfigurationViewModel;
            // This subscription keeps the button alive as long as the configuration view model,
            // until Dispose removes it.
            _txPdoConfigurationViewModel.MappingsChanged += TxPdoConfigurationViewModelOnMappingsChanged;

            _getItemToAddFunc = getItemToAddFunc;
        }

        public override string DisplayName => $"Add to {_txPdoConfigurationViewModel.TxPdo.GetDescription()}";

        /// <summary>
        /// Recomputed on every read, calling the item factory each time; MappingsChanged raises the
        /// change notification.
        /// </summary>
        public bool CanExecute => EvaluateCanExecute();

        public void Dispose()
        {
            _txPdoConfigurationViewModel.MappingsChanged -= TxPdoConfigurationViewModelOnMappingsChanged;
        }

        public void Execute()
        {
            var item = _getItemToAddFunc.Invoke();
            if (item == null)
            {
                return;
            }

            // With no mappings view model, Execute quietly does nothing, matching CanExecute being
            // false.
            _txPdoConfigurationViewModel.MappingsViewModel?.Add(item);
        }

        private void TxPdoConfigurationViewModelOnMappingsChanged(object sender, EventArgs e)
        {
            NotifyOfPropertyChange(nameof(CanExecute));
        }

        private bool EvaluateCanExecute()
        {
            var item =  _getItemToAddFunc.Invoke();
            if (item == null)
            {
                return false;
            }
            
            return _txPdoConfigurationViewModel.MappingsViewModel?.CanAdd(item) ?? false;
        }
    }
}
