/*
 * Shows the connection history of the selected IO-Link port as a list of row view models.
 * UpdateCurrentItem records the port and refreshes SensorHistory, and activation checks the list
 * again so that rows added while the document was hidden appear.
 */
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs;

public class PortInfoDocViewModel : DocViewModelBase
{
    private IoLinkPort _port;

    public PortInfoDocViewModel()
    {
        DisplayName = "Info";
        SensorHistory = new RangeObservableCollection<SensorHistoryItemViewModel>();
    }

    public RangeObservableCollection<SensorHistoryItemViewModel> SensorHistory { get; }

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is PortInfoPage;
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);
        if (item.ItemModel is IoLinkPort port)
        {
            // Moving to a different port object empties the list first. Otherwise the count check
            // below could treat the old port's rows as the new port's.
            if (!ReferenceEquals(port, _port)) SensorHistory.Clear();
            _port = port;
            UpdateSensorHistory();
        }
    }

    protected override async Task OnActivateAsync(CancellationToken cancellationToken)
    {
        UpdateSensorHistory();
        await base.OnActivateAsync(cancellationToken);
    }

    private void UpdateSensorHistory()
    {
        if (_port == null) return;
        // The list is rebuilt only when the counts differ, for example 3 connections against 2
        // rows. A change that keeps the count the same is not picked up.
        if (_port.SensorConnections.Count != SensorHistory.Count)
        {
            SensorHistory.Clear();
            SensorHistory.AddRange(_port.SensorConnections.Select(i =>
                new SensorHistoryItemViewModel(i)));
        }
    }
}
