/*
 * Builds a read-only, condition-aware view model for one signal and its data item;
 * CanSignalViewModelFactory implements it.
 */
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Signals;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;

public interface ICanSignalViewModelFactory
{
    IIoddConditionalItemViewModel Create(ISignal signal, IDataItem dataItem, ConditionLogic conditionLogic);
}
