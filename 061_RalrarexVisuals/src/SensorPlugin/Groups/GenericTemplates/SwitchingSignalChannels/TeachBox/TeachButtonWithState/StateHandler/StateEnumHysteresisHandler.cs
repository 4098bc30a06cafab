/*
 * Passes changes of an enum-based state parameter on to the base handler, but holds back chosen
 * edges by a fixed delay. UpdateState reads the current boolean state and compares it with the
 * state seen on the previous call. Depending on the hysteresis mode, it either calls the base
 * update at once or schedules it on the thread pool after the delay. The previous state is
 * refreshed right after each decision, not when a delayed update finally runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler
{
    public class StateEnumHysteresisHandler : EnumStateHandler
    {
        private readonly int _delayTimeMs;
        private readonly HysteresisMode _hysteresisMode;
        /// <summary>
        /// Boolean state seen at the end of the last UpdateState call, seeded from State in both
        /// constructors.
        /// </summary>
        private bool _lastState;

        public StateEnumHysteresisHandler(ILongParameter stateParameter, Enum trueState, int delayTimeMs, HysteresisMode hysteresisMode) : base(stateParameter, trueState)
        {
            _delayTimeMs = delayTimeMs;
            _hysteresisMode = hysteresisMode;
            _lastState = State;
        }

        public StateEnumHysteresisHandler(ILongParameter stateParameter, IEnumerable<Enum> trueStates, int delayTimeMs, HysteresisMode hysteresisMode) : base(stateParameter, trueStates)
        {
            _delayTimeMs = delayTimeMs;
            _hysteresisMode = hysteresisMode;
            _lastState = State;
        }

        protected override void UpdateState()
        {
            var state = GetStateFromParameter();
            var delayed = false;

            // Example with a 500 ms delay and OnRisingEdge: a change from false to true updates
            // after 500 ms, and a change from true to false updates at once. OnBothEdges delays
            // every call, whether the state changed or not.
            switch (_hysteresisMode)
            {
                case HysteresisMode.OnRisingEdge:
                    if (!_lastState && state)
                        delayed = true;
                    break;
                case HysteresisMode.OnFallingEdge:
                    if (_lastState && !state)
                        delayed = true;
                    break;
                case HysteresisMode.OnBothEdges:
                    delayed = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            if (delayed)
            {
                Task.Run(UpdateStateDelayed);
            }
            else
            {
                base.UpdateState();
            }

            _lastState = GetStateFromParameter();
        }

        private async Task UpdateStateDelayed()
        {
            if (_delayTimeMs > 0)
            {
                await Task.Delay(_delayTimeMs);
            }
            base.UpdateState();
        }
    }
}
