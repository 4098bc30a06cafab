using System;
using System.Web;
using Ralrarex.Common.Services.Update;

namespace Ralrarex.Visuals.Utils
{
    public class MailToHelper : IMailToHelper
    {
        private readonly IProcessRunner _processRunner;

        /// <summary>
        ///     Initializes a new instance of the <see cref="MailToHelper" /> class.
        /// </summary>
        /// <param name="processRunner">The process runner.</param>
        public MailToHelper(IProcessRunner processRunner)
        {
            _processRunner = processRunner;
        }

        /// <summary>
        ///     Sends a call to a mail program with the email pattern (mailto:) to open as a mail program subject and body already
        ///     filled in the form.
        /// </summary>
        /// <param name="receiver">The email address that is the intended receiver.</param>
        /// <param name="subject">The subject line of the email.</param>
        /// <param name="body">The content of the email.</param>
        public void SendWithDefaultMailProgram(string receiver, string subject, string body)
        {
            // Subject and body are percent-encoded so spaces, ampersands and line breaks survive
            // in the URI; the receiver is inserted as given.
            var emailAccess =
                $"mailto:{receiver}?subject={Uri.EscapeDataString(subject)}&body={Uri.EscapeDataString(body)}";
            // The mailto URI itself is handed to the process runner as the target, with no
            // arguments.
            _processRunner.RunProcess(emailAccess, string.Empty);
        }
    }
}
