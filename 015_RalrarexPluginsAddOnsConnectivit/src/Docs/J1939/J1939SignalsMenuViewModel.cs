/*
 * Builds the DBC Signals node of a J1939 device with one child menu, Measurement data. Each signal
 * from the device is matched by id to an entry in SignalDataItems. It is then turned into a view
 * model whose condition is fulfilled while the signal is active.
 */
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;
using Ralrarex.Visuals.UserControls.Shared;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.J1939;

public class J1939SignalsMenuViewModel : IoddNodeItemViewModel
{
    private static readonly ILogger Logger = Logger<J1939SignalsMenuViewModel>.Create();
    
    private readonly IJ1939Device _j1939Device;
    private readonly ICanSignalViewModelFactory _viewModelFactory;

    public J1939SignalsMenuViewModel(
        IJ1939Device canOpenDevice,
        ICanSignalViewModelFactory viewModelFactory,
        IIoddItem? parent = null) : base("DBC Signals", parent)
    {
        this._j1939Device = canOpenDevice;
        this._viewModelFactory = viewModelFactory;
    }

    protected override IEnumerable<IIoddItem> GenerateChildren()
    {
        var mappedSignals = new List<IIoddItem>();
        
        // A device without signal data items yields no children at all, not an empty Measurement
        // data menu.
        if (_j1939Device.SignalDataItems == null)
        {
            return Array.Empty<IIoddItem>();
        }

        // Indexed by id; duplicate ids make ToDictionary throw.
        var dataItems = _j1939Device.SignalDataItems.ToDictionary(item => item.Id, item => item);

        foreach (var signal in _j1939Device.GetSignals())
        {
            // A missing data item is thrown and ends child generation, while factory failures
            // below are only logged.
            if (!dataItems.TryGetValue(signal.Id, out var dataItem))
            {
                throw new KeyNotFoundException("Couldn't get data item for signal with id " + signal.Id);
            }

            try
            {
                // Only the active-condition view model is built here, with no Not mapped
                // counterpart.
                mappedSignals.Add((IIoddItem)_viewModelFactory.Create(signal, dataItem, ConditionLogic.FulfilledWhenSignalIsActive));
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, "Couldn't create signal view models for signal (id: " + signal.Id + ")");
            }
        }

        return
        [
            new GenericMenuViewModel("Measurement data", mappedSignals)
        ];
    }
}
