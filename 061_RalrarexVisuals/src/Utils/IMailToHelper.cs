/*
 * Sends a receiver, subject and body through the default mail program.
 */
namespace Ralrarex.Visuals.Utils
{
    public interface IMailToHelper
    {
        void SendWithDefaultMailProgram(string receiver, string subject, string body);
    }
}
