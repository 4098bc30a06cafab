/*
 * Dialog content for sending a sales inquiry. The user types a subject and a description, and the
 * dialog's own Send button submits them through the inquiry client, with the current user's name
 * in the e-mail field. Send stays disabled until the subject is long enough, and deactivating the
 * dialog clears both fields. The outcome is reported through a success or an error notification.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.UserManagement;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Catalog.Mail;

public class MailDialogViewModel : PropertyChangedBase, IMailDialog, IDialogContent, IHaveOwnDialogButtons
{
    private static readonly ILogger Logger = Common.Logging.Logger<MailDialogViewModel>.Create();
    private readonly IInquiryClient _client;
    private readonly INotificationService _notificationService;
    private readonly DialogButtonDefinition _sendButton;
    private readonly IUserManagement _userManagement;
    private string _description;
    private string _subject;

    public MailDialogViewModel(IUserManagement userManagement, IInquiryClient client, INotificationService notificationService)
    {
        _client = client;
        _notificationService = notificationService;
        _userManagement = userManagement;

        // Starts disabled because the subject is still empty.
        _sendButton = new DialogButtonDefinition("Send", null, true, SendMail, false)
        {
            IsEnabled = false
        };

        DialogButtonDefinitions.Add(_sendButton);
    }

    public List<DialogButtonDefinition> DialogButtonDefinitions { get; } = new List<DialogButtonDefinition>();

    public string Subject 
    {
        get => _subject;
        set
        {
            Set(ref _subject, value);
            // Requires at least six characters: "Hello" keeps Send disabled, while "Hello!"
            // enables it.
            _sendButton.IsEnabled = !string.IsNullOrEmpty(Subject) && Subject.Length > 5;
        }
    }

    public string Description 
    { 
        get => _description; 
        set => Set(ref _description, value);
    }

    /// <summary>
    /// Going through the setters also disables Send again and raises change notifications.
    /// </summary>
    public void OnDeactivate()
    {
        Subject = string.Empty;
        Description = string.Empty;
    }

    /// <summary>
    /// Runs as async void from the button, so failures are caught and logged here; an exception and
    /// a false result both lead to the error notification.
    /// </summary>
    public async void SendMail()
    {
        bool success = false;
        var userName = _userManagement.CurrentUser.Username;
        try
        {
            success = await _client.SendInquiry(new InquiryContent
            {
                RequestTime = DateTime.Now,
                EMail = userName,
                Subject = Subject,
                Description = Description
            });
        }
        catch (Exception e)
        {
            Logger.Error(e, $"Error submitting mail for user {userName}.");
        }
        
        if (success)
        {
            _notificationService.NotifySuccess("Contact Sales", "Your request has been submitted.", new DisplayOptions(DisplayDuration.For30Seconds), null);
        }
        else
        {
            _notificationService.NotifyError("Contact Sales", "Error while submitting your request.", new DisplayOptions(DisplayDuration.For30Seconds), null);
        }
    }
}
