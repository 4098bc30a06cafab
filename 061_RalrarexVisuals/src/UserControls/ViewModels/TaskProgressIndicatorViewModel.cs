/*
 * Holds a progress state and, when enabled, returns a Successful or Failed state to Inactive after
 * a delay on a background task. Each scheduled reset takes a generation number, and only the
 * newest reset may apply, and only while the state it expects is unchanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class TaskProgressIndicatorViewModel : PropertyChangedBase
    {
        private readonly TimeSpan _resetStateDelay;
        private StateEnum _state;
        private int _resetGeneration;

        public TaskProgressIndicatorViewModel(bool resetStateAfterSuccessfulOrFailed = true, int resetStateDelayInMilliseconds = 1000)
        {
            _resetStateDelay = TimeSpan.FromMilliseconds(resetStateDelayInMilliseconds);
            // A zero or negative delay turns the reset off, e.g. (true, 0) gives false.
            IsDelayedStateResetActive = resetStateAfterSuccessfulOrFailed && _resetStateDelay > TimeSpan.Zero;
        }

        public StateEnum State
        {
            get => _state;

            set
            {
                if (Set(ref _state, value) && CheckResetStatePrerequisites(value))
                {
                    ResetStateDelayed();
                }
            }
        }

        public bool IsDelayedStateResetActive { get; }

        private void ResetStateDelayed()
        {
            // Runs off the UI thread, so State changes there. A state set during the delay is
            // kept and not overwritten with Inactive.
            var expectedState = _state;
            // Example: Successful takes generation 1, and Failed set 200 ms later takes 2; the
            // first task wakes, sees 2 and does nothing, so only the second resets.
            var generation = Interlocked.Increment(ref _resetGeneration);
            Task.Run(async () =>
            {
                await Task.Delay(_resetStateDelay);
                if (Volatile.Read(ref _resetGeneration) == generation && State == expectedState)
                {
                    State = StateEnum.Inactive;
                }
            });
        }

        private bool CheckResetStatePrerequisites(StateEnum value)
        {
            // Only the two final states schedule a reset, so the task setting Inactive does not
            // schedule another.
            return IsDelayedStateResetActive && (value == StateEnum.Successful || value == StateEnum.Failed);
        }

        public enum StateEnum
        {
            Inactive,
            InProgress,
            Successful,
            Failed
        }
    }
}
