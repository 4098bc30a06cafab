using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.CanOpen.Pdo;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Caliburn.Micro;
using Nito.AsyncEx;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    /// <summary>
    /// The PDO configuration tab of a CANopen device: one settings and mappings editor per TX PDO
    /// the device supports, the objects it can map, and per TX PDO a button that maps the selected
    /// object into it.
    /// </summary>
    public class PdoConfiguratorViewModel : Screen, ITabItem, IDisposable
    {
        private readonly IPdoConfigurationService _pdoConfigurationService;
        private PdoMappingItemViewModel _selectedMappingItem;

        public PdoConfiguratorViewModel(IPdoConfigurationService pdoConfigurationService, INotificationService notificationService,
            IWindowManager windowManager)
        {
            _pdoConfigurationService = pdoConfigurationService;
            DisplayName = "PDO configuration";
            MappingItemViewModels = pdoConfigurationService.GetMappableItems().Select(i => new PdoMappingItemViewModel(i)).ToList();
            TxPdoConfigurationViewModels = pdoConfigurationService.GetSupportedTxPdos()
                .Select(txPdo => new TxPdoConfigurationViewModel(txPdo, MappingItemViewModels, pdoConfigurationService, notificationService, windowManager))
                .ToList();
            AddToTxPdoButtonViewModels = TxPdoConfigurationViewModels
                .Select(txPdo => new AddToTxPdoButtonViewModel(txPdo, () => SelectedMappingItem))
                .ToList();
        }

        public IReadOnlyList<PdoMappingItemViewModel> MappingItemViewModels { get; }

        public IReadOnlyList<TxPdoConfigurationViewModel> TxPdoConfigurationViewModels { get; }

        public IReadOnlyList<AddToTxPdoButtonViewModel> AddToTxPdoButtonViewModels { get; }

        /// <summary>
        /// The object the add buttons map.
        /// </summary>
        public PdoMappingItemViewModel SelectedMappingItem
        {
            get => _selectedMappingItem;
            set
            {
                if (!Set(ref _selectedMappingItem, value))
                {
                    return;
                }

                foreach (var button in AddToTxPdoButtonViewModels)
                {
                    button.NotifyOfPropertyChange(nameof(AddToTxPdoButtonViewModel.CanExecute));
                }
            }
        }

        /// <summary>
        /// Reads the settings and mappings of every TX PDO from the device.
        /// </summary>
        public void Initialize()
        {
            AsyncContext.Run(async () =>
            {
                foreach (var txPdo in TxPdoConfigurationViewModels)
                {
                    await txPdo.Initialize();
                }
            });
        }

        public void Dispose()
        {
            AddToTxPdoButtonViewModels.ToList().ForEach(b => b.Dispose());
            TxPdoConfigurationViewModels.ToList().ForEach(t => t.Dispose());
        }
    }
}
