/*
 * Combines several state handlers with a logical AND. Whenever an inner handler reports a change,
 * the combined state is recomputed as true only if every inner handler is true, and StateChanged
 * fires when that result flips. Dispose unsubscribes from the inner handlers and then disposes
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoreLinq;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachButtonWithState.StateHandler
{
    public class StateLogicalAndCollectionHandler : IStateHandler
    {
        private readonly IEnumerable<IStateHandler> _stateHandlers;

        /// <summary>
        /// Starts false and is computed only on the first change event from an inner handler, even
        /// if all of them are already true.
        /// </summary>
        private bool _state;

        public StateLogicalAndCollectionHandler(IEnumerable<IStateHandler> stateHandlers)
        {
            _stateHandlers = stateHandlers;

            _stateHandlers.ForEach(handler => { handler.StateChanged += StateHandler_StateChanged; });
        }

        public event EventHandler<StateChangedEventArgs> StateChanged;

        public bool State
        {
            get => _state;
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

        public void Dispose()
        {
            _stateHandlers.ForEach(handler => { handler.StateChanged -= StateHandler_StateChanged; });

            _stateHandlers.ForEach(handler => { handler.Dispose(); });
        }

        private void StateHandler_StateChanged(object sender, StateChangedEventArgs e)
        {
            // An empty collection would yield true, but with no handlers no event ever reaches
            // this method.
            State = !_stateHandlers.Any(handler => handler.State == false);
        }
    }
}
