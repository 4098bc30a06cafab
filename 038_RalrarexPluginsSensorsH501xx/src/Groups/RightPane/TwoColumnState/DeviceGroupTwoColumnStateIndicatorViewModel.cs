using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Plugins.Sensors.H501xx.Groups.RightPane.TwoColumnState;

/// <summary>
/// Provides view model for the indicator of device group with two columns state indicator user control.
/// </summary>
public class DeviceGroupTwoColumnStateIndicatorViewModel : DeviceGroupComponentBase
{
    /// <summary>
    /// Stays null when built by the text-only constructor; Dispose checks for that before
    /// unsubscribing.
    /// </summary>
    private readonly IStateSignal _leftStateSignal;
    /// <summary>
    /// Null unless both a right column text and a right signal were given, so a later non-null
    /// check stands for "right column in use".
    /// </summary>
    private readonly IStateSignal _rightStateSignal;
    private Visibility _colorVisibility;
    private StateIndicatorState<int> _currentStateLeft;
    private StateIndicatorState<int> _currentStateRight;
    /// <summary>
    /// Headers start hidden and are only made visible by the signal constructor when at least one
    /// header text is given.
    /// </summary>
    private Visibility _headerVisibility = Visibility.Hidden;
    private bool _hasRightColumn;
    private string _leftColumnText;
    private string _rightColumnText;

    private string _stateColumnHeaderLeft;
    private string _stateColumnHeaderRight;
    private string _stateText;

    private Visibility _textVisibility;

    /// <summary>
    /// An instance of <see cref="DeviceGroupTwoColumnStateIndicatorViewModel"/>
    /// class constructor.
    /// </summary>
    public DeviceGroupTwoColumnStateIndicatorViewModel(string stateText, string leftColumnText, string rightColumnText)
    {
        _stateText = stateText;
        _leftColumnText = leftColumnText;
        _rightColumnText = rightColumnText;
    }

    /// <summary>
    /// An instance of <see cref="DeviceGroupTwoColumnStateIndicatorViewModel"/>
    /// class constructor.
    /// </summary>
    public DeviceGroupTwoColumnStateIndicatorViewModel(
        string stateText,
        string leftColumnText,
        string rightColumnText,
        IStateSignal leftStateSignal,
        IStateSignal rightStateSignal,
        string columnHeaderLeft = null,
        string columnHeaderRight = null)
    {
        _stateText = stateText;
        _leftColumnText = leftColumnText;
        _rightColumnText = rightColumnText;

        // The left signal is required here, unlike the right one, which may be omitted to get a
        // single-column layout.
        _leftStateSignal = leftStateSignal ?? throw new ArgumentNullException(nameof(leftStateSignal));
        _leftStateSignal.Signaled += StateLeftSignal_OnSignaled;

        // One non-empty header is enough to show the header row; the other header is still
        // assigned and may be null or empty.
        if (!string.IsNullOrEmpty(columnHeaderLeft) || !string.IsNullOrEmpty(columnHeaderRight))
        {
            _headerVisibility = Visibility.Visible;
            StateColumnHeaderLeft = columnHeaderLeft;
            StateColumnHeaderRight = columnHeaderRight;
        }

        // Without both a right text and a right signal the right column stays off and no right
        // subscription is made, so HasRightColumn remains false.
        if (string.IsNullOrEmpty(rightColumnText) || rightStateSignal == null)
        {
            return;
        }

        HasRightColumn = true;
        _rightStateSignal = rightStateSignal;
        _rightStateSignal.Signaled += StateRightSignal_OnSignaled;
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
    /// Gets the group component left column value.
    /// </summary>
    public string LeftColumnText
    {
        get => _leftColumnText;
        set => Set(ref _leftColumnText, value);
    }

    /// <summary>
    /// Gets the group component right column value.
    /// </summary>
    public string RightColumnText
    {
        get => _rightColumnText;
        set => Set(ref _rightColumnText, value);
    }

    /// <summary>
    /// Gets the group left column header value.
    /// </summary>
    public string StateColumnHeaderLeft
    {
        get => _stateColumnHeaderLeft;
        set => Set(ref _stateColumnHeaderLeft, value);
    }

    /// <summary>
    /// Gets the group right column header value.
    /// </summary>
    public string StateColumnHeaderRight
    {
        get => _stateColumnHeaderRight;
        set => Set(ref _stateColumnHeaderRight, value);
    }

    /// <summary>
    /// Gets the group state currentStateLeft.
    /// </summary>
    public StateIndicatorState<int> CurrentStateLeft
    {
        get => _currentStateLeft;
        private set
        {
            // Reference comparison; a signal repeating the same value finds the same state object
            // and raises no notifications.
            if (_currentStateLeft == value)
            {
                return;
            }

            _currentStateLeft = value;
            NotifyOfPropertyChange();
            // The colour and text are derived from CurrentStateLeft, so they are announced here
            // for the binding to re-read them.
            NotifyOfPropertyChange(nameof(StateLeftColor));
            NotifyOfPropertyChange(nameof(StateLeftText));

            // A missing state (null) or a state with a transparent colour hides the swatch and
            // shows text instead.
            ColorVisibility = StateLeftColor == System.Windows.Media.Colors.Transparent
                ? Visibility.Hidden
                : Visibility.Visible;

            // Text and colour visibility are always opposite: exactly one of them is visible after
            // each change.
            TextVisibility = ColorVisibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
        }
    }

    /// <summary>
    /// Gets the group state currentStateRight.
    /// </summary>
    public StateIndicatorState<int> CurrentStateRight
    {
        get => _currentStateRight;
        private set
        {
            if (_currentStateRight == value)
            {
                return;
            }

            _currentStateRight = value;
            NotifyOfPropertyChange();
            NotifyOfPropertyChange(nameof(StateRightColor));
            NotifyOfPropertyChange(nameof(StateRightText));

            // Both columns write the same ColorVisibility and TextVisibility, so whichever column
            // changed last decides them for both. For example, left coloured then right
            // transparent leaves colour hidden and text visible.
            ColorVisibility = StateRightColor == System.Windows.Media.Colors.Transparent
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
    /// Gets the group left state Color.
    /// </summary>
    public System.Windows.Media.Color StateLeftColor => CurrentStateLeft?.Color ?? System.Windows.Media.Colors.Transparent;

    /// <summary>
    /// Gets the device group state text displayed on panel if no color defined.
    /// </summary>
    public string StateLeftText => CurrentStateLeft?.Text;

    /// <summary>
    /// Gets the group right state Color.
    /// </summary>
    public System.Windows.Media.Color StateRightColor =>
        CurrentStateRight?.Color ?? System.Windows.Media.Colors.Transparent;

    /// <summary>
    /// Gets the device group state text displayed on panel if no color defined.
    /// </summary>
    public string StateRightText => CurrentStateRight?.Text;

    /// <summary>
    /// Gets the device group Header is displayed.
    /// </summary>
    public Visibility HeaderVisibility
    {
        get => _headerVisibility;
        set => Set(ref _headerVisibility, value);
    }

    /// <summary>
    /// Gets bool value true if it has right column.
    /// </summary>
    public bool HasRightColumn
    {
        get => _hasRightColumn;
        set => Set(ref _hasRightColumn, value);
    }

    /// <summary>
    /// Gets is the states of one state signals list.
    /// </summary>
    public ObservableCollection<StateIndicatorState<int>> States { get; } =
        new ObservableCollection<StateIndicatorState<int>>();

    /// <inheritdoc />
    public override void Dispose()
    {
        // Base disposal runs first; the signal handlers are detached afterwards and only for
        // signals that were subscribed.
        base.Dispose();

        if (_leftStateSignal != null)
        {
            _leftStateSignal.Signaled -= StateLeftSignal_OnSignaled;
        }

        if (_rightStateSignal != null)
        {
            _rightStateSignal.Signaled -= StateRightSignal_OnSignaled;
        }
    }

    /// <summary>
    /// Sets the device group state.
    /// </summary>
    /// <param name="stateIndex">The state array index.</param>
    /// <param name="stateValue">Integer state value.</param>
    protected void SetStateValue(int stateIndex, int stateValue)
    {
        // An unmatched value yields null, which clears the column instead of keeping the previous
        // state.
        var value = FindState(stateValue);

        // Index 0 is the left column and 1 the right; any other index is ignored.
        if (stateIndex == 0)
        {
            CurrentStateLeft = value;
        }

        if (stateIndex == 1)
        {
            CurrentStateRight = value;
        }
    }

    private void StateLeftSignal_OnSignaled(object sender, StateSignaledEventArgs args) => 
        SetStateValue(0, args.Value);

    private void StateRightSignal_OnSignaled(object sender, StateSignaledEventArgs args) =>
        SetStateValue(1, args.Value);

    private StateIndicatorState<int> FindState(int stateValue) =>
        States.FirstOrDefault(s => s.HasValue(stateValue));
}
