using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Visuals.SensorPlugin.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

/// <summary>
/// A labelled state indicator: the first entry of <see cref="States"/> that matches the current
/// state value gives the text and colour shown. The value is set through
/// <see cref="SetStateValue"/> by a derived class, or follows a state signal while the component
/// is active.
/// </summary>
public class DeviceGroupTextAndStateIndicatorViewModel : DeviceGroupComponentBase
{
    private readonly IStateSignal? _signal;
    private IStateIndicatorState<int>? _currentState;
    private int? _stateValue;

    public DeviceGroupTextAndStateIndicatorViewModel(string? descriptionText)
    {
        DescriptionText = descriptionText;
        // A state added later may match the value already set.
        States.CollectionChanged += (_, _) => UpdateCurrentState();
    }

    public DeviceGroupTextAndStateIndicatorViewModel(IStateSignal signal)
        : this(signal.Title, signal)
    {
    }

    public DeviceGroupTextAndStateIndicatorViewModel(string descriptionText, IStateSignal signal)
        : this(descriptionText)
    {
        _signal = signal ?? throw new ArgumentNullException(nameof(signal));
    }

    public ObservableCollection<IStateIndicatorState<int>> States { get; } = new();

    public IStateIndicatorState<int>? CurrentState
    {
        get => _currentState;
        private set
        {
            if (_currentState == value)
                return;

            _currentState = value;
            NotifyOfPropertyChange(nameof(CurrentState));
            NotifyOfPropertyChange(nameof(StateText));
            NotifyOfPropertyChange(nameof(StateColor));
        }
    }

    public string? StateText => CurrentState?.Text;

    /// <summary>
    /// Transparent when no state matches the value.
    /// </summary>
    public Color StateColor => CurrentState?.Color ?? Colors.Transparent;

    /// <summary>
    /// Entries are searched in order; an unmatched value clears the text and the colour.
    /// </summary>
    public void SetStateValue(int stateValue)
    {
        _stateValue = stateValue;
        UpdateCurrentState();
    }

    protected override async Task OnActivateAsync(CancellationToken cancellationToken)
    {
        await base.OnActivateAsync(cancellationToken);

        // The signal is followed only while the indicator is shown.
        if (_signal != null)
            _signal.Signaled += Signal_Signaled;
    }

    protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
    {
        await base.OnDeactivateAsync(close, cancellationToken);

        if (_signal != null)
            _signal.Signaled -= Signal_Signaled;
    }

    public override void Dispose()
    {
        if (_signal != null)
            _signal.Signaled -= Signal_Signaled;
        base.Dispose();
    }

    private void UpdateCurrentState()
    {
        CurrentState = _stateValue is int value ? States.FirstOrDefault(s => s.HasValue(value)) : null;
    }

    private void Signal_Signaled(object? sender, StateSignaledEventArgs e) => SetStateValue(e.Value);
}
