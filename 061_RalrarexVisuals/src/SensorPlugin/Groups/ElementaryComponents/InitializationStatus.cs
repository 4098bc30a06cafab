using System.Threading.Tasks;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    // Note: This class is meant for synchronizing unit tests and not as an implementation to handle the main programm flow.
    // So be careful using this class elsewhere.
    public class InitializationStatus
    {
        public enum State
        {
            Waiting,
            InProgress,
            Finished,
        }

        public State CurrentState { get; private set; }

        public Task InitializationTask { get; private set; }

        /// <summary>
        /// Marks the state finished without touching InitializationTask, so a task set earlier
        /// stays as it was.
        /// </summary>
        public void SetFinished()
        {
            CurrentState = State.Finished;
        }

        /// <summary>
        /// The stored task is the continuation, not the given task, so awaiting InitializationTask
        /// also waits until the state has moved to Finished.
        /// </summary>
        public void SetInProgress(Task initializationTask)
        {
            InitializationTask = initializationTask.ContinueWith(
                x =>
                {
                    // A faulted source is rethrown inside the continuation, so InitializationTask
                    // faults too and the state never reaches Finished.
                    if (x.IsFaulted)
                    {
                        throw x.Exception ?? new System.Exception("Initialization task failed");
                    }

                    SetFinished();
                });

            // Set after the continuation is attached; if the source task had already completed,
            // the continuation may have set Finished first and this line then moves the state back
            // to InProgress.
            CurrentState = State.InProgress;
        }
    }
}
