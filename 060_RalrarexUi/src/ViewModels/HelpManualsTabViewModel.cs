/*
 * Presents help manuals as a tab of thumbnail view models, one per item the manual service
 * reports, built on the first read of Items and then kept.
 */
using System.Collections.ObjectModel;
using Caliburn.Micro;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Services.ManualService;
using Ralrarex.Visuals.Dialogs;

namespace Ralrarex.Ui.ViewModels
{
	public sealed class HelpManualsTabViewModel : Screen, ITabItem, IHelpManualsDialog
	{
		private readonly ICoreServices _coreServices;
        private readonly IManualService _manualService;
        private ObservableCollection<ManualThumbnailViewModel> _items;

        public HelpManualsTabViewModel(ICoreServices coreServices, IManualService manualService)
        {
            DisplayName = "Manuals";
            _coreServices = coreServices;
            _manualService = manualService;
        }

        public ObservableCollection<ManualThumbnailViewModel> Items
        {
            get
            {
                LazyInitializeManualViewModels();

                return _items;
            }
        }

        private void LazyInitializeManualViewModels()
        {
            // A non-null field means the list was already built, so later reads never query the
            // service again.
            if (_items != null)
            {
                return;
            }

            _items = new ObservableCollection<ManualThumbnailViewModel>();
            foreach (var manualItem in _manualService.ManualItems)
            {
                // _items is set just above, so reading Items here returns early from the lazy
                // check instead of rebuilding.
                Items.Add(new ManualThumbnailViewModel(_coreServices, _manualService, manualItem));
            }
        }
	}


}
