/*
 * Builds DeviceTypeViewModel instances for device factories, holding the services they need and
 * passing the same instances to every view model it creates. Each call passes the factory's
 * default parameters, read once at that moment, with setCreationParameters false, so the editor is
 * built in its history or default mode and CreationParametersVisible starts false. Every returned
 * view model subscribes to the shared search and DCP handlers, so callers dispose each one to
 * detach it.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Protocols.Dcp;
using Ralrarex.Common.Services.ConnectionHistory;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.Services.Update;
using Ralrarex.Common.ViewModels;
using Ralrarex.Visuals.UserControls.ViewModels;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation;

[UsedImplicitly]
public class DeviceTypeViewModelFactory : IDeviceTypeViewModelFactory
{
    private readonly ICoreServices _coreServices;
    private readonly IEnumerable<ICustomConnectionParametersViewModel> _customConnectionParametersViewModels;
    private readonly IDcpHandler _dcpHandler;

    /// <summary>
    /// One handler instance is shared by all created view models, so its IsBusy during any search
    /// or connect disables the buttons of every device type at once.
    /// </summary>
    private readonly IDeviceSearchHandler _deviceSearchHandler;
    private readonly IHelpTipService _helpTipService;
    private readonly IEthernetHistoryConnectionHandler _ethernetHistoryConnectionHandler;

    private readonly IProcessRunner _processRunner;
    private readonly IConnectionHistoryService _historyStorageService;
    private readonly ILinkService _linkService;
    private readonly IItemSelectorNavigator _navigator;

    public DeviceTypeViewModelFactory(ICoreServices coreServices,
        IConnectionHistoryService historyStorageService,
        IDeviceSearchHandler deviceSearchHandler,
        IEnumerable<ICustomConnectionParametersViewModel> customConnectionParametersViewModels,
        ILinkService linkService,
        IItemSelectorNavigator navigator,
        IDcpHandler dcpHandler,
        IEthernetHistoryConnectionHandler ethernetHistoryConnectionHandler,
        IHelpTipService helpTipService,
        IProcessRunner processRunner)
    {
        _coreServices = coreServices;
        _historyStorageService = historyStorageService;
        _deviceSearchHandler = deviceSearchHandler;
        _customConnectionParametersViewModels = customConnectionParametersViewModels;
        _linkService = linkService;
        _navigator = navigator;
        _dcpHandler = dcpHandler;
        _ethernetHistoryConnectionHandler = ethernetHistoryConnectionHandler;
        _helpTipService = helpTipService;
        _processRunner = processRunner;
    }

    /// <summary>
    /// A new view model is built on every call; nothing is cached per factory.
    /// </summary>
    public DeviceTypeViewModel CreateDeviceTypeViewModel(IDeviceFactory deviceFactory)
    {
        return new DeviceTypeViewModel(_coreServices, _historyStorageService, deviceFactory, false,
            _deviceSearchHandler,
            deviceFactory.GetDefaultParameters(),
            _customConnectionParametersViewModels,
            _linkService,
            _navigator,
            _dcpHandler,
            _ethernetHistoryConnectionHandler,
            _helpTipService,
            _processRunner);
    }
}
