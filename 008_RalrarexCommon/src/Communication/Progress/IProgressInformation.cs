/*
 * Contract for following an operation's progress: numeric value, text, started and finished flags,
 * and a change event.
 */
namespace Ralrarex.Common.Communication.Progress
{
    public interface IProgressInformation
    {
        event ProgressChangedEventHandler ProgressChanged;

        double Value { get; }

        string Text { get; }

        bool IsFinished { get; }

        bool IsStarted { get; }
    }

    public delegate void ProgressChangedEventHandler(object sender, EventArgs args);
}
