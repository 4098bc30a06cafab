/*
 * Presents a typed signal as a read-only sensor variable, converting each received value with a
 * supplied function. The constructor subscribes at once. Each received value updates the cached
 * value, sets the state to SyncWithDevice and raises ValueReceived, plus ValueChanged when the
 * converted value differs. Dispose ends the subscription, and SubscribeToSignal can start it
 * again.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Devices.IoLink.Variables;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;

public class SignalToVariableAdapter<TIn, TOut> : ISensorVariable<TOut>, IDisposable
{
    /// <summary>
    /// Static in a generic class, so each TIn/TOut pair has its own logger.
    /// </summary>
    protected static ILogger Logger = Logger<SignalToVariableAdapter<TIn, TOut>>.Create();
    
    private readonly Func<TIn, TOut> _converterFunc;
    private readonly ISignal<TIn> _signal;
    /// <summary>
    /// Starts as Unknown until the first signal value or an explicit set arrives.
    /// </summary>
    private IVariableState _state = CommonVariableState.Create(VariableState.Unknown);
    private IDisposable? _subscription;
    /// <summary>
    /// Holds the last converted value; default until the first reception.
    /// </summary>
    private TOut? _value;

    public SignalToVariableAdapter(ISignal<TIn> signal, Func<TIn, TOut> converterFunc, IDataItem dataItem)
    {
        this._signal = signal;
        this._converterFunc = converterFunc;
        this.Id = signal.Id;
        this.Item = dataItem;
        SubscribeToSignal();
    }

    public event EventHandler<ValueChangedEventArgs>? ValueChanged;
    public event EventHandler<ValueReceivedEventArgs>? ValueReceived;
    public event EventHandler<VariableStateChangedEventArgs>? StateChanged;
    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

    public IVariableState State
    {
        get => _state;
        private set
        {
            // Raises StateChanged only when the state type changes, so repeated SyncWithDevice
            // notifications fire once.
            if (_state?.Type != value?.Type)
            {
                _state = value!;
                StateChanged?.Invoke(this, new VariableStateChangedEventArgs(value!));
            }
        }
    }

    public string Id { get; }

    public IDataItem Item { get; }

    DataItemBase ISensorVariable.Item => Item as DataItemBase;

    public bool IsDynamic => false;

    public bool IsWritable => false;

    public bool IsReadable => false;

    /// <summary>
    /// Setting a different value marks the state SyncWithDevice but raises neither ValueChanged nor
    /// ValueReceived.
    /// </summary>
    public TOut? Value
    {
        get => this._value;

        set
        {
            if (!EqualityComparer<TOut>.Default.Equals(this._value, value))
            {
                this._value = value;
                State = CommonVariableState.Create(VariableState.SyncWithDevice);
            }
        }
    }

    public void Dispose()
    {
        UnsubscribeFromSignal();
    }

    /// <summary>
    /// Values arrive through the signal subscription, so a read request does nothing and reports
    /// false.
    /// </summary>
    public bool ReadFromDevice()
    {
        return false;
    }

    public void WriteToDevice()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// For a nullable TOut such as long? this is null.
    /// </summary>
    public TOut? GetDefaultValue()
    {
        return default(TOut);
    }

    public void UnsubscribeFromSignal()
    {
        _subscription?.Dispose();
        _subscription = null;
    }

    /// <summary>
    /// Returns early when already subscribed, so calling it twice does not double the events.
    /// </summary>
    public void SubscribeToSignal()
    {
        if (_subscription != null)
        {
            return;
        }

        _subscription = _signal.Subscribe(x =>
        {
            var converted = this._converterFunc.Invoke(x.Value);
            // Example: values 5, 5, 7 from a long signal give ValueChanged on the first 5 (from
            // null) and on 7, but only ValueReceived for the second 5; StateChanged fires once, on
            // the first.
            var valueHasChanged = !EqualityComparer<TOut>.Default.Equals(this._value, converted);

            if (valueHasChanged)
            {
                this._value = converted;
            }

            // Marked SyncWithDevice on every received value, even an unchanged one, because each
            // reception counts as fresh data.
            State = CommonVariableState.Create(VariableState.SyncWithDevice);
            InvokeNewValueEvents(valueHasChanged);
        });
    }

    /// <summary>
    /// Each event is raised in its own try block, so a throwing ValueReceived handler is logged and
    /// ValueChanged still fires.
    /// </summary>
    private void InvokeNewValueEvents(bool valueHasChanged)
    {
        try
        {
            ValueReceived?.Invoke(this, new ValueReceivedEventArgs());
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Exception while invoking ValueReceived: " + ex.Message);
        }

        try
        {
            if (valueHasChanged)
            {
                ValueChanged?.Invoke(this, new  ValueChangedEventArgs());
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Exception while invoking ValueChanged: " + ex.Message);
        }
    }
}
