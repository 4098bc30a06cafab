/*
 * Dialog content with its own buttons that carries an editable mail subject and description.
 */
using Ralrarex.Visuals.Dialogs;

namespace Ralrarex.Plugins.AddOns.Catalog.Mail;

public interface IMailDialog : IDialogContent, IHaveOwnDialogButtons
{
    string Subject { get; set; }
    string Description { get; set; }
}
