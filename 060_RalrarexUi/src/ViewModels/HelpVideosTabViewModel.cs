/*
 * Presents help videos as a tab of group view models, one per link group the link service returns,
 * built on the first read of VideoLinkGroups. The first group, if there is one, is selected at
 * that moment. Setting SelectedVideoLinkGroup raises change notification.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Visuals.Dialogs;

namespace Ralrarex.Ui.ViewModels
{
	public sealed class HelpVideosTabViewModel : Screen, ITabItem, IHelpVideoDialog
	{
        private readonly ILinkService _linkService;
        private HelpVideoGroupViewModel _selectedVideoLinkGroup;
        private ObservableCollection<HelpVideoGroupViewModel> _videoLinkGroups;

		public HelpVideosTabViewModel(ILinkService linkService)
        {
            DisplayName = "Help Videos";
            _linkService = linkService;
        }

        public ObservableCollection<HelpVideoGroupViewModel> VideoLinkGroups
        {
            get
            {
                LazyInitializeGroupViewModels();

                return _videoLinkGroups;
            }
        }

        public HelpVideoGroupViewModel SelectedVideoLinkGroup
        {
            get
            {
				return _selectedVideoLinkGroup;
			}
            set 
            {
                // Set raises a property change only when the value differs, so the view follows
                // the selected group.
                Set(ref _selectedVideoLinkGroup, value);
            }
        }

        private void LazyInitializeGroupViewModels()
        {
            if (_videoLinkGroups != null)
            {
                return;
            }
            
            _videoLinkGroups = new ObservableCollection<HelpVideoGroupViewModel>(_linkService.GetLinkGroups().Select(g => new HelpVideoGroupViewModel(_linkService, g)));
            // With no groups, FirstOrDefault gives null and nothing is selected.
            SelectedVideoLinkGroup = _videoLinkGroups.FirstOrDefault();
        }

    }
}
