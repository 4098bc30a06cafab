/*
 * Builds the PDO Data node of a CANopen device, splitting its signals into two child menus. Every
 * signal is paired with its data item by id and sent twice through the view model factory. The
 * first pass fulfils the condition while the signal is active (Mapped), the second while it is
 * inactive (Not mapped).
 */
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using Ralrarex.Visuals.UserControls.Shared;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;

public class CanOpenSignalsMenuViewModel : IoddNodeItemViewModel
{
    private static readonly ILogger Logger = Logger<CanOpenSignalsMenuViewModel>.Create();
    
    private readonly ICanOpenDevice _canOpenDevice;
    private readonly ICanSignalViewModelFactory _viewModelFactory;

    public CanOpenSignalsMenuViewModel(
        ICanOpenDevice canOpenDevice,
        ICanSignalViewModelFactory viewModelFactory,
        IIoddItem? parent = null) : base("PDO Data", parent)
    {
        this._canOpenDevice = canOpenDevice;
        this._viewModelFactory = viewModelFactory;
    }

    protected override IEnumerable<IIoddItem> GenerateChildren()
    {
        var mappedSignals = new List<IIoddItem>();
        var unmappedSignals = new List<IIoddItem>();
        // Takes the second element of the extracted variables and indexes their data items by id;
        // a duplicate id makes ToDictionary throw.
        var dataItems = _canOpenDevice.Variables.ExtractCompositeAndPlainVariables().Item2.ToDictionary(x => x.Id, x => x.Item);
        
        foreach (var signal in _canOpenDevice.GetSignals())
        {
            // A signal with no data item is thrown, not logged, so it stops the whole child list.
            if (!dataItems.TryGetValue(signal.Id, out var dataItem))
            {
                throw new KeyNotFoundException("Couldn't get data item for signal with id " + signal.Id);
            }

            // If the second Create fails after the first succeeded, the signal appears under
            // Mapped only.
            try
            {
                mappedSignals.Add((IIoddItem) _viewModelFactory.Create(signal, dataItem, ConditionLogic.FulfilledWhenSignalIsActive));
                unmappedSignals.Add((IIoddItem) _viewModelFactory.Create(signal, dataItem, ConditionLogic.FulfilledWhenSignalIsInactive));
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, "Couldn't create signal view models for signal (id: " + signal.Id + ")");
            }
        }

        return
        [
            new GenericMenuViewModel("Mapped", mappedSignals),
            new GenericMenuViewModel("Not mapped", unmappedSignals)
        ];
    }
}
