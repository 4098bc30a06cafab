/*
 * Shared base for connection-parameter screens. It holds the device factory, the link service and
 * an optional help-tip callback, and subclasses supply the Parameters object being edited. The
 * link view models are built at most once, on the first read of ExternalLinkViewModels, from the
 * links the service marks as connection-dialog links for the factory's master type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Controls.Buttons;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.Utils;
using Ralrarex.Common.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation
{
    public abstract class ConnectionParameterViewModelBase : Screen, IDeviceCreationParametersViewModel
    {
        private readonly IDeviceFactory _deviceFactory;
        private readonly Action<IHavePopup> _helpTipAction;
        private readonly ILinkService _linkService;
        private List<ExternalLinkViewModel> _externalLinkViewModels;

        protected ConnectionParameterViewModelBase(IDeviceFactory deviceFactory, ILinkService linkService, Action<IHavePopup> helpTipAction = null)
        {
            _deviceFactory = deviceFactory;
            _linkService   = linkService;
            _helpTipAction = helpTipAction;
        }

        public bool HasHelpTip
        {
            get
            {
                return _helpTipAction != null;
            }
        }

        public List<ExternalLinkViewModel> ExternalLinkViewModels
        {
            get
            {
                LazyCreateVideoLinks();
                // An empty list is returned as null rather than as an empty list.
                if (_externalLinkViewModels.IsNullOrEmpty())
                    return null;
                return _externalLinkViewModels;
            }
        }

        public abstract IDeviceConnectionParameters Parameters { get; }

        public void HelpTipButtonPressed(object args)
        {
            // Any argument other than a HelpTipIconButton is ignored, and without a callback the
            // press does nothing.
            if (!(args is HelpTipIconButton button))
                return;
            _helpTipAction?.Invoke(button);
        }

        protected void LazyCreateVideoLinks()
        {
            // A non-null list, even an empty one, marks the work as done, so the link service is
            // queried only once.
            if (_externalLinkViewModels != null)
                return;
            _externalLinkViewModels = new List<ExternalLinkViewModel>();
            List<ILink> list = _linkService.GetLinks(m => m.IsConnectionDialogLink(_deviceFactory.Description.MasterType)).ToList();
            if (list.Any())
            {
                foreach (ILink link in list)
                {
                    _externalLinkViewModels.Add(new ExternalLinkViewModel(_linkService, link, true));
                }
            }
            // Raised even when no links were found; on first access this fires from inside the
            // property getter.
            NotifyOfPropertyChange(nameof(ExternalLinkViewModels));
        }
    }
}
