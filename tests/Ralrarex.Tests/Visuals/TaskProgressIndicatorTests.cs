using System.Threading.Tasks;
using Ralrarex.Visuals.UserControls.ViewModels;
using Xunit;

namespace Ralrarex.Tests.Visuals
{
    /// <summary>
    /// The progress indicator of a task: a finished state goes back to inactive after the delay.
    /// </summary>
    public class TaskProgressIndicatorTests
    {
        [Fact]
        public async Task A_task_started_before_the_reset_of_the_last_one_stays_in_progress()
        {
            var indicator = new TaskProgressIndicatorViewModel(true, 50);

            indicator.State = TaskProgressIndicatorViewModel.StateEnum.Successful;
            indicator.State = TaskProgressIndicatorViewModel.StateEnum.InProgress;
            await Task.Delay(300);

            Assert.Equal(TaskProgressIndicatorViewModel.StateEnum.InProgress, indicator.State);
        }
    }
}
