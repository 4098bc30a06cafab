/*
 * Sync group that is visible only on the process data viewer tab, where the parameter sync group
 * is hidden; all other behaviour comes from its base class.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups;

public class IoddSignalSyncViewModel : IoddSyncViewModelBase
{
    public IoddSignalSyncViewModel(INotificationService notificationService) : base(notificationService)
    {
    }
    
    public override void SetTab(ITabItem? tab)
    {
        IsVisible = tab is ProcessDataViewerTabItemViewModel;
    }
}
