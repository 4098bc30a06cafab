/*
 * Shows the active emergency (EMCY) messages of the selected CANopen device and its five most
 * recent history entries. UpdateCurrentItem moves the EmcyReceived subscription to the new
 * device's EMCY service and then rebuilds both lists. Each received EMCY triggers the same
 * rebuild, marshalled onto the UI thread so the observable collections only change there.
 * HasEmergency and HasHistory report whether each list ended up non-empty.
 */
using System.Collections.ObjectModel;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.Can;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;

public class DeviceEmergencyViewModel : GroupContentViewModelBase
{
    private IEmcyService? _emcyService;
    private bool _hasEmergency;
    private bool _hasHistory;

    public ObservableCollection<EmcyMessageViewModel> ActiveEmergency { get; set; } = new();
    public ObservableCollection<EmcyMessageViewModel> EmergencyHistory { get; set; } = new();
    public override string DisplayName => "Emergency Messages";
    public override int SortingIndex => 7;

    public bool HasEmergency
    {
        get => _hasEmergency;
        set => Set(ref _hasEmergency, value);
    }

    public bool HasHistory
    {
        get => _hasHistory;
        set => Set(ref _hasHistory, value);
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // The CANopen table and topology documents always show this group. The generic sensor
        // document shows it only when the item is a CANopen device.
        return doc is CanOpenTableViewModel || doc is CanOpenDeviceTopologyDocViewModel ||
               (doc is SensorGenericViewModel && item.ItemModel is ICanOpenDevice);
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        // Unsubscribe from the previous device first, so its emergencies no longer rebuild this
        // panel after the selection changes.
        if (_emcyService != null)
            _emcyService.EmcyReceived -= EmcyService_EmcyChanged;

        if (item.ItemModel is CanOpenDevice device && device.EmcyService != null)
        {
            _emcyService = device.EmcyService;
            _emcyService.EmcyReceived += EmcyService_EmcyChanged;
        }
        else
        {
            // With no EMCY service, the rebuild below only empties both lists.
            _emcyService = null;
        }

        UpdateEmergencyMessages();
    }

    private void EmcyService_EmcyChanged(object? sender, EmcyReceivedEventArgs emcyReceived)
    {
        Execute.OnUIThread(UpdateEmergencyMessages);
    }

    private void UpdateEmergencyMessages()
    {
        // Both lists are cleared before each rebuild, so entries from the previous device or the
        // previous event never linger.
        ActiveEmergency.Clear();
        EmergencyHistory.Clear();

        if (_emcyService == null)
            return;

        var activeMessages = _emcyService.GetActiveEmcyMessages().ToList();
        if (activeMessages.Any())
        {
            foreach (var activeMessage in activeMessages)
                ActiveEmergency.Add(new EmcyMessageViewModel(activeMessage));
            HasEmergency = true;
        }
        else
        {
            HasEmergency = false;
        }

        // Keeps the newest entries first and at most five of them. For example, eight stored
        // entries leave the five with the latest timestamps.
        var lastHistoryMessages = _emcyService.GetEmcyHistory().OrderByDescending(message => message.TimeStamp).Take(5)
            .ToList();
        if (lastHistoryMessages.Any())
        {
            foreach (var historyMessage in lastHistoryMessages)
                EmergencyHistory.Add(new EmcyMessageViewModel(historyMessage));
            HasHistory = true;
        }
        else
        {
            HasHistory = false;
        }
    }
}
