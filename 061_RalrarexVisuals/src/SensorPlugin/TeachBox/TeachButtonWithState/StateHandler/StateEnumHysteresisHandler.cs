/*
 * Delays state changes of the enum handler on the chosen edges. Each parameter change computes the
 * new state and, depending on the mode, starts a pulse that applies the state after the delay;
 * otherwise the state is applied at once. _lastState holds the state read from the parameter at
 * the previous update, so edges are detected against the parameter rather than against the delayed
 * public State.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachButtonWithState.StateHandler
{
    public class StateEnumHysteresisHandler : StateEnumHandler
    {
        private readonly Pulse _updateStateDelayedPulse;
        private readonly HysteresisMode _hysteresisMode;
        
        private bool _lastState;

        public StateEnumHysteresisHandler(IStateParameter stateParameter, Enum trueState, int delayTimeMs, HysteresisMode hysteresisMode) : base(stateParameter, trueState)
        {
            _hysteresisMode = hysteresisMode;
            _updateStateDelayedPulse = new Pulse(delayTimeMs, UpdateStateDelayed);
            // Starts equal to the initial state computed by the base constructor.
            _lastState = State;
        }

        public StateEnumHysteresisHandler(IStateParameter stateParameter, IEnumerable<Enum> trueStates, int delayTimeMs, HysteresisMode hysteresisMode) : base(stateParameter, trueStates)
        {
            _hysteresisMode = hysteresisMode;
            _updateStateDelayedPulse = new Pulse(delayTimeMs, UpdateStateDelayed);
            _lastState = State;
        }

        public override void Dispose()
        {
            _updateStateDelayedPulse.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Example with OnRisingEdge: when the parameter goes from false to true, the pulse starts
        /// and State stays false until the delay ends. A change from true to false starts nothing
        /// and, if no pulse is running, sets State to false at once. If a pulse from an earlier
        /// edge is still running, the instant update is skipped, and the delayed update later reads
        /// the parameter as it is at that moment.
        /// </summary>
        protected override void UpdateState()
        {
            var newState = GetStateFromParameter();

            switch (_hysteresisMode)
            {
                case HysteresisMode.OnRisingEdge:
                {
                    if (_lastState == false && newState)
                    {
                        _updateStateDelayedPulse.Start();
                    }

                    break;
                }
                case HysteresisMode.OnFallingEdge:
                {
                    if (_lastState && newState == false)
                    {
                        _updateStateDelayedPulse.Start();
                    }

                    break;
                }
                case HysteresisMode.OnBothEdges:
                {
                    // In this mode every change calls Start, including changes that do not flip
                    // the state.
                    _updateStateDelayedPulse.Start();
                    break;
                }
                default:
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            // Pulse is not running, update state instantly
            if (_updateStateDelayedPulse.IsStarted == false)
            {
                base.UpdateState();
            }

            // Reads the parameter again rather than reusing newState.
            _lastState = GetStateFromParameter();
        }

        private void UpdateStateDelayed()
        {
            // Stopped first so that IsStarted reads false again and the next change can be applied
            // at once.
            _updateStateDelayedPulse.Stop();
            base.UpdateState();
        }
    }
}
