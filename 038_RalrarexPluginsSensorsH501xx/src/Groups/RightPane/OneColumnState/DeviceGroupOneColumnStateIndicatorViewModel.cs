using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Plugins.Sensors.H501xx.Groups.RightPane.OneColumnState;

/// <summary>
/// Provides view model for the indicator of device group with one column state indicator user control.
/// </summary>
public class DeviceGroupOneColumnStateIndicatorViewModel : DeviceGroupComponentBase
{
    /// <summary>
    /// Null when built by the text-only constructor or when the column text or the signal is
    /// missing; Dispose unsubscribes only when set.
    /// </summary>
    private readonly IStateSignal _stateSignal;
    private StateIndicatorState<int> _currentState;
    private Visibility _colorVisibility;
    private string _columnText;
    /// <summary>
    /// Hidden unless a non-empty header is passed in.
    /// </summary>
    private Visibility _headerVisibility = Visibility.Hidden;
    private string _stateColumnHeader;

    private string _stateText;
    private Visibility _textVisibility;

    /// <summary>
    /// An instance of <see cref="DeviceGroupOneColumnStateIndicatorViewModel"/>
    /// class constructor.
    /// </summary>
    public DeviceGroupOneColumnStateIndicatorViewModel(string stateText, string columnText)
    {
        _stateText = stateText;
        _columnText = columnText;
    }

    /// <summary>
    /// An instance of <see cref="DeviceGroupOneColumnStateIndicatorViewModel"/>
    /// class constructor.
    /// </summary>
    public DeviceGroupOneColumnStateIndicatorViewModel(
        string stateText,
        string columnText,
        IStateSignal stateSignal,
        string columnHeader = null)
    {
        _stateText = stateText;
        _columnText = columnText;
        if (!string.IsNullOrEmpty(columnHeader))
        {
            _headerVisibility = Visibility.Visible;
            StateColumnHeader = columnHeader;
        }

        // With an empty column text or no signal, the indicator is built without a live
        // subscription and changes only through SetStateValue.
        if (string.IsNullOrEmpty(columnText) || stateSignal == null)
        {
            return;
        }

        _stateSignal = stateSignal;
        _stateSignal.Signaled += StateSignal_OnSignaled;
    }

    /// <summary>
    /// Gets the group component title.
    /// </summary>
    public string StateText
    {
        get => _stateText;
        set => Set(ref _stateText, value);
    }

    /// <summary>
    /// Gets the group component column value.
    /// </summary>
    public string ColumnText
    {
        get => _columnText;
        set => Set(ref _columnText, value);
    }

    /// <summary>
    /// Gets the group column header value.
    /// </summary>
    public string StateColumnHeader
    {
        get => _stateColumnHeader;
        set => Set(ref _stateColumnHeader, value);
    }

    /// <summary>
    /// Gets the group state currentState.
    /// </summary>
    public StateIndicatorState<int> CurrentState
    {
        get => _currentState;
        private set
        {
            // Reference comparison; repeating a value that resolves to the same state raises no
            // notifications.
            if (_currentState == value)
            {
                return;
            }

            _currentState = value;
            NotifyOfPropertyChange();
            NotifyOfPropertyChange(nameof(StateColor));
            NotifyOfPropertyChange(nameof(StateRightText));

            // A null state or one with a transparent colour hides the swatch and shows the text
            // instead; the two visibilities are always opposite.
            ColorVisibility = StateColor == System.Windows.Media.Colors.Transparent
                ? Visibility.Hidden
                : Visibility.Visible;

            TextVisibility = ColorVisibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
        }
    }

    /// <summary>
    /// Gets the device group state text displayed on panel if no color defined.
    /// </summary>
    public Visibility TextVisibility
    {
        get => _textVisibility;
        set => Set(ref _textVisibility, value);
    }

    /// <summary>
    /// Gets the device group column is displayed.
    /// </summary>
    public Visibility ColorVisibility
    {
        get => _colorVisibility;
        set => Set(ref _colorVisibility, value);
    }

    /// <summary>
    /// Gets the group state Color.
    /// </summary>
    public System.Windows.Media.Color StateColor => CurrentState?.Color ?? System.Windows.Media.Colors.Transparent;

    /// <summary>
    /// Gets the device group state text displayed on panel if no color defined.
    /// </summary>
    public string StateRightText => CurrentState?.Text;

    /// <summary>
    /// Gets the device group Header is displayed.
    /// </summary>
    public Visibility HeaderVisibility
    {
        get => _headerVisibility;
        set => Set(ref _headerVisibility, value);
    }

    /// <summary>
    /// Gets is the states of one state signals list.
    /// </summary>
    public ObservableCollection<StateIndicatorState<int>> States { get; } = new ObservableCollection<StateIndicatorState<int>>();

    /// <inheritdoc />
    public override void Dispose()
    {
        base.Dispose();

        if (_stateSignal != null)
        {
            _stateSignal.Signaled -= StateSignal_OnSignaled;
        }
    }

    /// <summary>
    /// Sets the device group state.
    /// </summary>
    /// <param name="stateValue">Integer state value.</param>
    protected void SetStateValue(int stateValue)
    {
        // An unmatched value sets CurrentState to null, clearing the previous state.
        CurrentState = FindState(stateValue);
    }

    private void StateSignal_OnSignaled(object sender, StateSignaledEventArgs args) => 
        SetStateValue(args.Value);

    /// <summary>
    /// The first state in insertion order that accepts the value is used.
    /// </summary>
    private StateIndicatorState<int> FindState(int stateValue) => States.FirstOrDefault(s => s.HasValue(stateValue));
}
