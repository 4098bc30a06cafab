/*
 * Wraps one video link group for display: it exposes the group's category name and builds one
 * external link view model per video link in the constructor, passing true to each of them.
 */
using System.Collections.ObjectModel;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Ui.ViewModels
{
	public class HelpVideoGroupViewModel
	{
        private readonly VideoLinkGroup _videoLinkGroup;

		public HelpVideoGroupViewModel(ILinkService linkService, VideoLinkGroup videoLinkGroup)
		{
			_videoLinkGroup = videoLinkGroup;
			foreach (var videoLinkViewModel in _videoLinkGroup.VideoLinks) VideoLinks.Add(new ExternalLinkViewModel(linkService, videoLinkViewModel, true));
        }

		public ObservableCollection<ExternalLinkViewModel> VideoLinks { get; } = new();

		public string Name => _videoLinkGroup.CategoryDisplayName;
    }
}
