/*
 * Turns a CAN signal and its data item into a read-only parameter view model whose condition
 * follows the signal's activity. Create wraps the signal in an adapter that exposes it as a sensor
 * variable. It then picks a read-only value view from the adapter's value type, and joins both
 * with a menu item and a condition handler. The adapter and the handler live as long as the
 * returned view model, whose dispose action releases them.
 */
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;

public class CanSignalViewModelFactory : ICanSignalViewModelFactory
{
    private readonly IClipboard _clipboard;

    public CanSignalViewModelFactory(IClipboard clipboard)
    {
        _clipboard = clipboard;
    }

    public IIoddConditionalItemViewModel Create(
        ISignal signal,
        IDataItem dataItem,
        ConditionLogic conditionLogic)
    {
        var menuItem = new MenuItem(dataItem.Id, dataItem.Name, MenuItemType.Value);
        menuItem.MetaData.Add(new DataItemMetaData(dataItem));

        // The adapter subscribes to the signal as soon as it is built, so it is disposed through
        // the view model's dispose action.
        var variable = CreateSignalToVariableAdapter(signal, dataItem);
        var rangeInfo = new UnknownRangeInfo();
        // Bit length from the data item sizes the hex part shown beside integer values.
        var viewModel = CreateReadonlyViewModel(variable, dataItem.BitLength);
        var conditionHandler = new SignalActiveConditionHandler(signal, conditionLogic);

        Action disposeAction = () =>
        {
            (variable as IDisposable)?.Dispose();
            conditionHandler.Dispose();
        };

        var parameterViewModel = new IoddParameterViewModel(
            menuItem: menuItem,
            variable: variable,
            pinningContext: null,
            valueViewModel: viewModel,
            rangeInfo: rangeInfo,
            clipboard: _clipboard,
            hasDevice: true,
            onDisposeAction: disposeAction)
        {
            ConditionHandler = conditionHandler
        };

        return parameterViewModel;
    }

    /// <summary>
    /// Widens each supported signal type to the nullable type a read-only view handles: int and
    /// long both become long?, uint and ulong both become ulong?, and bool and float keep their
    /// kind. For example an ISignal&lt;int&gt; gives SignalToVariableAdapter&lt;int, long?&gt;,
    /// which later selects IntegerReadonlyItemViewModel.
    /// </summary>
    private ISensorVariable CreateSignalToVariableAdapter(ISignal signal, IDataItem dataItem)
    {
        if (signal is ISignal<bool> boolSignal)
        {
            return new SignalToVariableAdapter<bool, bool?>(boolSignal, v => v, dataItem);
        }

        if (signal is ISignal<int> intSignal)
        {
            return new SignalToVariableAdapter<int, long?>(intSignal, v => v, dataItem);
        }

        if (signal is ISignal<long> longSignal)
        {
            return new SignalToVariableAdapter<long, long?>(longSignal, v => v, dataItem);
        }

        if (signal is ISignal<uint> uintSignal)
        {
            return new SignalToVariableAdapter<uint, ulong?>(uintSignal, v => v, dataItem);
        }

        if (signal is ISignal<ulong> ulongSignal)
        {
            return new SignalToVariableAdapter<ulong, ulong?>(ulongSignal, v => v, dataItem);
        }

        if (signal is ISignal<float> floatSignal)
        {
            return new SignalToVariableAdapter<float, float?>(floatSignal, v => v, dataItem);
        }

        // Any other signal type, such as double, ends here; the menu view models catch and log
        // this per signal.
        throw new ArgumentOutOfRangeException();
    }

    /// <summary>
    /// Dispatches on the widened nullable type, so it has to stay matched with
    /// CreateSignalToVariableAdapter; integers get hex in brackets, booleans and floats do not.
    /// </summary>
    private static ValueViewModel CreateReadonlyViewModel(ISensorVariable variable, int bitLength)
    {
        if (variable is ISensorVariable<bool?> boolVariable)
        {
            return new BooleanReadonlyViewModel(boolVariable, new BooleanTextDisplayFormatHandler());
        }

        if (variable is ISensorVariable<long?> longVariable)
        {
            return new IntegerReadonlyItemViewModel(longVariable, new CanOpenIntegerDisplayFormatHandler(true, bitLength));
        }

        if (variable is ISensorVariable<ulong?> ulongVariable)
        {
            return new UIntegerReadonlyItemViewModel(ulongVariable, new CanOpenUIntegerDisplayFormatHandler(true, bitLength));
        }

        if (variable is ISensorVariable<float?> floatVariable)
        {
            return new FloatReadonlyItemViewModel(floatVariable, new FloatDecDisplayFormatHandler());
        }

        throw new ArgumentOutOfRangeException();
    }
}
