/*
 * Base view model for a labelled indicator that picks one entry from States for a numeric value
 * and exposes its text and colour for binding. Derived classes fill States and call SetStateValue
 * when their source changes. The current state drives StateText, StateColor and whether the colour
 * swatch is shown.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Ralrarex.Visuals.SensorPlugin.Utils;
using System.Windows.Media;
using Caliburn.Micro;


namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public abstract class StateIndicatorViewModel : PropertyChangedBase, IDisposable
{
    private Visibility _colorVisibility;
    private IStateIndicatorState<int> _currentState;
    private string _indicatorText;

    protected StateIndicatorViewModel(string indicatorText)
    {
        IndicatorText = indicatorText;
    }

    public ObservableCollection<IStateIndicatorState<int>> States { get; } = new();

    public IStateIndicatorState<int> CurrentState
    {
        get => _currentState;
        private set
        {
            // This is a reference comparison. On a change, StateText and StateColor are announced
            // too, because both are computed from CurrentState.
            if (_currentState != value)
            {
                _currentState = value;
                NotifyOfPropertyChange(nameof(CurrentState));
                NotifyOfPropertyChange(nameof(StateText));
                NotifyOfPropertyChange(nameof(StateColor));
                // A missing state yields Transparent, so both "no match" and a state with a
                // transparent colour collapse the swatch.
                ColorVisibility = StateColor == Colors.Transparent ? Visibility.Collapsed : Visibility.Visible;
            }
        }
    }

    public string IndicatorText
    {
        get => _indicatorText;
        set
        {
            _indicatorText = value;
            NotifyOfPropertyChange(nameof(IndicatorText));
        }
    }

    public Visibility ColorVisibility
    {
        get => _colorVisibility;
        set
        {
            _colorVisibility = value;
            NotifyOfPropertyChange(nameof(ColorVisibility));
        }
    }

    public string StateText => CurrentState?.Text;
    public Color StateColor => CurrentState?.Color ?? Colors.Transparent;

    public virtual void Dispose()
    {
    }

    public void SetStateValue(int stateValue)
    {
        var state = FindState(stateValue);
        CurrentState = state;
    }

    private IStateIndicatorState<int> FindState(int stateValue)
    {
        // States are tried in collection order and the first match wins; with no match, null is
        // returned and the indicator shows no state.
        return States.FirstOrDefault(s => s.HasValue(stateValue));
    }
}
