/*
 * Makes the enum handler's state clear itself. Each parameter change applies the computed state
 * and then starts a pulse that forces State back to false after the given time, so a true state is
 * shown only for a limited time after each change.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachButtonWithState.StateHandler
{
    public class StateEnumResettableHandler : StateEnumHandler
    {
        private readonly Pulse _resetStatePulse;

        public StateEnumResettableHandler(IStateParameter stateParameter, Enum trueState, int resetStateAfterTimeMs) : base(stateParameter, trueState)
        {
            _resetStatePulse = new Pulse(resetStateAfterTimeMs, ResetState);
        }

        public StateEnumResettableHandler(IStateParameter stateParameter, IEnumerable<Enum> trueStates, int resetStateAfterTimeMs) : base(stateParameter, trueStates)
        {
            _resetStatePulse = new Pulse(resetStateAfterTimeMs, ResetState);
        }
        public override void Dispose()
        {
            _resetStatePulse.Dispose();
            base.Dispose();
        }

        protected override void UpdateState()
        {
            base.UpdateState();

            _resetStatePulse.Start();
        }

        private void ResetState()
        {
            _resetStatePulse.Stop();

            // Goes through the State setter, so StateChanged fires only if the state was true.
            State = false;
        }
    }
}
