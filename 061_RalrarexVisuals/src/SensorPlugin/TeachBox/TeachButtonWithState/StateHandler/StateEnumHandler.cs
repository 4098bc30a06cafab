/*
 * Turns an enum-valued state parameter into a boolean that is true when any of the given enum
 * states is active. The state is computed at construction and recomputed on each parameter change
 * through the virtual UpdateState, which derived handlers override to delay or reset it.
 * StateChanged fires only when the stored value flips.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachButtonWithState.StateHandler
{
    public class StateEnumHandler : IStateHandler
    {
        private readonly IEnumerable<Enum> _trueStates;
        private readonly IStateParameter _stateParameter;
        private bool _state;

        public StateEnumHandler(IStateParameter stateParameter, Enum trueState)
        {
            _stateParameter = stateParameter;
            _trueStates = new List<Enum> {trueState};
            // The initial value is written to the field, so no event is raised during
            // construction.
            _state = _trueStates.Any(state => _stateParameter.IsStateActive(state));
            _stateParameter.ValueChanged += StateParameter_ValueChanged;
        }

        public StateEnumHandler(IStateParameter stateParameter, IEnumerable<Enum> trueStates)
        {
            _stateParameter = stateParameter;
            // The sequence is kept as given and evaluated again on each update; an empty sequence
            // always yields false.
            _trueStates = trueStates;
            _state = _trueStates.Any(state => _stateParameter.IsStateActive(state));
            _stateParameter.ValueChanged += StateParameter_ValueChanged;
        }

        public event EventHandler<StateChangedEventArgs> StateChanged;

        public bool State
        {
            get => _state;
            // The public setter lets callers force the state, but the next parameter change
            // recomputes it.
            set
            {
                if (_state == value)
                {
                    return;
                }

                _state = value;
                StateChanged?.Invoke(this, new StateChangedEventArgs(State));
            }
        }

        public virtual void Dispose()
        {
            _stateParameter.ValueChanged -= StateParameter_ValueChanged;
        }

        /// <summary>
        /// Returns true when at least one configured state is active on the parameter.
        /// </summary>
        protected bool GetStateFromParameter()
        {
            return _trueStates.Any(alrightState => _stateParameter.IsStateActive(alrightState));
        }

        protected virtual void UpdateState()
        {
            State = GetStateFromParameter();
        }

        private void StateParameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
        {
            UpdateState();
        }
    }
}
