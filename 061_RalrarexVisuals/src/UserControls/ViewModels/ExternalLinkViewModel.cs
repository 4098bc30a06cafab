/*
 * Presents one link for binding and opens its address through a process runner when
 * OpenLinkCommand runs. For a link that carries visited state, the visited flag is seeded from the
 * link service. The view model subscribes to the link's VisitedChanged event to re-announce
 * LinkWasVisited, and unsubscribes on Dispose or when the link is replaced. TryRefreshLink looks
 * up a new link by an item's video link ID, hides the control when none is found, and logs
 * failures instead of throwing them. Link, Text and Tooltip are computed from the current link and
 * announced together after a successful refresh.
 */
using System;
using System.Windows.Input;

using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.Services.Update;
using Ralrarex.Common.Utils;

using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class ExternalLinkViewModel : PropertyChangedBase, IDisposable
    {
        private static readonly ILogger Logger = Logger<ExternalLinkViewModel>.Create();

        private readonly ILinkService _linkService;
        private readonly bool _overwriteIsVisited;
        private readonly IProcessRunner _processRunner;
        private readonly bool _showText;
        private ILink _externalLink;
        private bool _isVisible;

        public ExternalLinkViewModel(
            ILinkService linkService, 
            ILink link = null, 
            bool showText = false,
            IProcessRunner processRunner = null,
            bool overwriteIsVisited = false)
        {
            // A ProcessRunner is created when none is passed, but the link service is required and
            // null throws.
            _processRunner = processRunner ?? new ProcessRunner();
            _linkService = linkService ?? throw new ArgumentNullException(nameof(linkService));
            _showText = showText;
            _externalLink = link;
            _overwriteIsVisited = overwriteIsVisited;
            OpenLinkCommand = new DelegateCommand(OpenVideoLink);
            if (_externalLink != null)
            {
                // Visible only when a link was given; without one the control stays hidden until a
                // refresh finds a link.
                _isVisible = true;
            }

            if (_externalLink is IHaveVisitedState visitedLink)
            {
                // The service's record overwrites whatever visited flag the link already carried.
                visitedLink.WasVisited = _linkService.WasVisited(visitedLink);
                visitedLink.VisitedChanged += VisitedChanged;
            }
        }

        public ICommand OpenLinkCommand { get; }

        public string Link => _externalLink != null ? _externalLink.Address.ToString() : string.Empty;

        /// <summary>
        /// The name is shown only when showText was requested at construction.
        /// </summary>
        public string Text => (_externalLink != null && _showText) ? _externalLink.Name : string.Empty;

        /// <summary>
        /// When the name is already shown as text, the tooltip is just the address; otherwise it is
        /// the name and the address on two lines.
        /// </summary>
        public string Tooltip => _externalLink != null ? (_showText ? Link : _externalLink.Name + "\n" + Link) : string.Empty;

        /// <summary>
        /// overwriteIsVisited makes the link look visited whatever the link's own state is.
        /// </summary>
        public bool LinkWasVisited =>
            (_externalLink is IHaveVisitedState visitedLink && visitedLink.WasVisited) || _overwriteIsVisited;

        public bool IsVisible
        {
            get => _isVisible;
            set => Set(ref _isVisible, value);
        }

        public void Dispose()
        {
            if (_externalLink is IHaveVisitedState visitedLink)
            {
                visitedLink.VisitedChanged -= VisitedChanged;
            }
        }

        public void TryRefreshLink(IHaveVideoLink itemWithLink)
        {
            if (itemWithLink == null)
            {
                // A null item hides the control but keeps the previous link and its subscription.
                IsVisible = false;
                return;
            }

            TryRefreshLink(itemWithLink.VideoLinkId);
        }

        private void VisitedChanged(object sender, EventArgs e)
        {
            NotifyOfPropertyChange(() => LinkWasVisited);
        }

        private void OpenVideoLink()
        {
            // Does nothing without an address. Otherwise the link is marked visited in the service
            // before the process is started with the address.
            if (Link.IsNullOrEmpty())
            {
                return;
            }

            if (_externalLink is IHaveVisitedState visitedState)
            {
                _linkService.SetVisited(visitedState);
            }

            _processRunner.RunProcess(Link);
        }

        private void TryRefreshLink(string linkId)
        {
            try
            {
                RefreshLink(linkId);
            }
            catch (Exception exception)
            {
                // Any exception from the lookup or the rebinding is logged with the ID and
                // swallowed, so the state stays wherever the refresh had got to.
                Logger.Error(exception, $"Refresh of the link (ID: {linkId}) failed.");
            }
        }

        private void RefreshLink(string linkId)
        {
            // Only VideoLink results are accepted; a missing link, or a link of another type,
            // hides the control and keeps the old link.
            VideoLink newLink = _linkService?.GetLink(linkId) as VideoLink;
            if (newLink == null)
            {
                IsVisible = false;
                return;
            }

            if (_externalLink is IHaveVisitedState oldVisitedState)
            {
                // The old link is unsubscribed before it is replaced, so its visited changes stop
                // reaching this view model.
                oldVisitedState.VisitedChanged -= VisitedChanged;
            }

            _externalLink = newLink;
            if (_externalLink is IHaveVisitedState newVisitedState)
            {
                newVisitedState.VisitedChanged += VisitedChanged;
                newVisitedState.WasVisited = _linkService.WasVisited(newVisitedState);
            }
            IsVisible = true;
            // These properties are computed and have no setters, so each one is announced by hand
            // after the swap.
            NotifyOfPropertyChange(nameof(Tooltip));
            NotifyOfPropertyChange(nameof(Link));
            NotifyOfPropertyChange(nameof(Text));
            NotifyOfPropertyChange(nameof(LinkWasVisited));
        }
    }
}
