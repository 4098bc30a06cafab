/*
 * Factory for task observers; the progress argument is optional and startObserving defaults to
 * true.
 */
using System.Threading.Tasks;

namespace Ralrarex.Common.Services.BackgroundTasks
{
    public interface ITaskObserverFactory
    {
        ITaskObserver Create(Task task, IProgressType progress = null, bool startObserving = true);
    }
}
