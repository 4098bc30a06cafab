/*
 * Builds dashboard view models. The constructor stores five shared services once, and each
 * CreateViewModel call passes them into a new DashboardViewModel, together with the caller's
 * identity setter, source collection and optional data. Every view model made by one factory
 * instance therefore shares the same service objects.
 */
using Ralrarex.Common.Notifications;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;

public class DashboardViewModelFactory : IDashboardViewModelFactory
{
    private readonly INotificationService _notificationService;
    private readonly IInactiveSourceTilesMapperFactory _inactiveSourceTilesMapperFactory;
    private readonly ITileColorSource _tileColorSource;
    private readonly ITileViewModelFactory _tileViewModelFactory;
    private readonly IWindowManager _windowManager;

    public DashboardViewModelFactory(ITileViewModelFactory tileViewModelFactory, ITileColorSource tileColorSource, IWindowManager windowManager, INotificationService notificationService,
        IInactiveSourceTilesMapperFactory inactiveSourceTilesMapperFactory)
    {
        _tileViewModelFactory = tileViewModelFactory;
        _tileColorSource = tileColorSource;
        _windowManager = windowManager;
        _notificationService = notificationService;
        _inactiveSourceTilesMapperFactory = inactiveSourceTilesMapperFactory;
    }

    /// <summary>
    /// The data argument defaults to null and is forwarded unchanged, so how a missing dashboard
    /// state is handled is left to the DashboardViewModel constructor.
    /// </summary>
    public IDashboardViewModel CreateViewModel(IDashboardDataIdentitySetter identitySetter, ITreeSourceCollection sourceCollection, DashboardData data = null)
    {
        return new DashboardViewModel(_windowManager, _notificationService, _tileViewModelFactory, _tileColorSource, _inactiveSourceTilesMapperFactory, sourceCollection, identitySetter, data);
    }
}
