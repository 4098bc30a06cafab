/*
 * Welcome dialog screen holding an intro video link; on each activation the link service may
 * replace the built-in default link with a configured one.
 */
using System;
using System.Threading.Tasks;

using Ralrarex.Common.Services.LinkService;

using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels {
	public class WelcomeDialogViewModel : Screen {
		private readonly ILinkService _linkService;

		public Uri VideoLink { get; set; } = new Uri("https://www.youtube.com/watch?v=WbP1n_LGjNU");

		public WelcomeDialogViewModel(ILinkService linkService) {
			_linkService = linkService;
		}

		protected override async Task OnActivateAsync(System.Threading.CancellationToken cancellationToken) {
			// If the service is null or returns no link, the current VideoLink stays and no change
			// is raised.
			var link = _linkService?.GetLink("RALRAREX_INTRO_VIDEO");
			if (link != null) {
				VideoLink = link.Address;
				NotifyOfPropertyChange("VideoLink");
			}

			await base.OnActivateAsync(cancellationToken);
		}
	}
}
