namespace Ralrarex.Ui.ViewModels;

/// <summary>
/// The feedback dialog that sends a ticket.
/// </summary>
public interface IUserFeedbackDialog
{
}
