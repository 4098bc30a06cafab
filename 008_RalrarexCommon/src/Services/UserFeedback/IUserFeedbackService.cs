using System.IO;
using System.Threading.Tasks;

namespace Ralrarex.Common.Services.UserFeedback
{
    /// <summary>
    /// A service to submit user feedback.
    /// </summary>
    public interface IUserFeedbackService
    {
        /// <summary>
        /// Submit the contents of a ticket directory to the backend.
        /// </summary>
        /// <param name="ticketDirectory">The directory whose contents to submit</param>
        /// <returns>The ticket id</returns>
        Task<int> Submit(DirectoryInfo ticketDirectory);
    }
}
