/*
 * Maps a long-valued parameter to a boolean: State is true when the parameter reports any of the
 * configured enum values as active. The constructor computes the first value at once and
 * subscribes to the parameter's ValueChanged, so each later change is re-evaluated through
 * UpdateState. The State setter raises StateChanged only when the boolean actually flips. Dispose
 * removes the subscription, which otherwise keeps this handler reachable for as long as the
 * parameter lives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler
{
    public class EnumStateHandler : IStateHandler
    {
        #region Events

        public event EventHandler<StateChangedEventArgs> StateChanged;

        #endregion

        #region Properties

        public bool State
        {
            get
            {
                return _state;
            }
            set
            {
                // Moving from one true enum value to another true enum value leaves the result
                // true, so no event is raised.
                if (_state != value)
                {
                    _state = value;
                    StateChanged?.Invoke(this, new StateChangedEventArgs(State));
                }
            }
        }

        #endregion

        #region Fields

        private readonly IEnumerable<Enum> _trueStates;
        private readonly ILongParameter _stateParameter;

        private bool _state;

        #endregion

        #region Constructor

        public EnumStateHandler(ILongParameter stateParameter, Enum trueState)
        {
            _stateParameter = stateParameter;
            _trueStates = new List<Enum>
                          {
                              trueState
                          };

            // The field is set directly rather than through State, so construction raises no
            // StateChanged.
            _state = _trueStates.Any(state => _stateParameter.IsStateActive(state));

            _stateParameter.ValueChanged += StateParameter_ValueChanged;
        }
        public EnumStateHandler(ILongParameter stateParameter, IEnumerable<Enum> trueStates)
        {
            _stateParameter = stateParameter;
            // The sequence is kept as given and enumerated again on every evaluation; an empty
            // sequence makes the state always false, because Any on no elements is false.
            _trueStates = trueStates;

            _state = _trueStates.Any(state => _stateParameter.IsStateActive(state));

            _stateParameter.ValueChanged += StateParameter_ValueChanged;
        }

        #endregion

        #region IDisposable implementation

        public virtual void Dispose()
        {
            _stateParameter.ValueChanged -= StateParameter_ValueChanged;
        }

        #endregion

        #region Protected methods

        protected bool GetStateFromParameter()
        {
            return _trueStates.Any(alrightState => _stateParameter.IsStateActive(alrightState));
        }
        /// <summary>
        /// Virtual so a derived class can change what happens on each parameter change; the base
        /// version recomputes and assigns through the notifying setter.
        /// </summary>
        protected virtual void UpdateState()
        {
            State = GetStateFromParameter();
        }

        #endregion

        #region EventHandlers

        private void StateParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateState();
        }

        #endregion
    }
}
