/*
 * Exposes a read-only task progress indicator view model.
 */
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.Utils
{
    public interface IHaveTaskProgressIndicator
    {
        public TaskProgressIndicatorViewModel TaskProgressIndicator { get; }
    }
}
