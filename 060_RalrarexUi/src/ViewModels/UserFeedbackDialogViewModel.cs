/*
 * Feedback dialog where the user writes a support ticket, chooses its type, priority and
 * attachments, and submits it through the feedback service. On send, the ticket and the chosen
 * attachments are written to a folder named after a fresh ticket id under the temp path. That
 * folder is submitted and then deleted, whether or not submission worked. If submission fails, the
 * user sees a warning, the ticket text is copied to the clipboard and a dialog offers to open a
 * prefilled mail. The Send button is enabled only while the subject has more than five characters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;

using Ralrarex.Backend.Contracts;
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Services.UserFeedback;
using Ralrarex.Common.UserManagement;
using Ralrarex.Common.Utils;
using Ralrarex.Ui.Configuration;
using Ralrarex.Ui.Models;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.Utils;

using Caliburn.Micro;

using MoreLinq;

using Newtonsoft.Json;

namespace Ralrarex.Ui.ViewModels {
	public class UserFeedbackDialogViewModel : Screen, IUserFeedbackDialog, IHaveOwnDialogButtons, IDataErrorInfo {
		private const string TextYourTicketWasSubmitted = "Your ticket was submitted.";
		private const string TextYourTicketWasNotSubmitted = "Your ticket was not submitted.";
		private const string DetailsTextYourTicketWasNotSubmitted = @"There was an error sending your ticket. You can try it again or contact us by sending an email to support@vendor.example.";

		private readonly IClipboard _clipboard;
		private readonly IMailToHelper _mailToHelper;
		private readonly INotificationService _notificationService;
		private readonly IPathConfiguration _pathConfiguration;
		/// <summary>
		/// Kept as a field so the Subject setter can toggle its IsEnabled.
		/// </summary>
		private readonly DialogButtonDefinition _sendButton;
		private readonly IShell _shell;
		private readonly ISoftwareInfo _softwareInfo;
		private readonly IUserFeedbackService _userFeedbackService;
		private readonly IUserManagement _userManagement;
		private readonly IWindowManager _windowManager;
		private string _description;
		private bool _includeLogFile;
		/// <summary>
		/// These defaults match what the IsQuestion setter presets: screenshot and system
		/// information on, log file off.
		/// </summary>
		private bool _includeScreenShot = true;
		private bool _includeSystemInformation = true;
		private bool _isBug;
		private bool _isFeatureRequest;
		private bool _isQuestion = true;
		private string _subject;
		private static readonly ILogger Logger = Common.Logging.Logger<UserFeedbackDialogViewModel>.Create();

		/// <summary>
		/// Low is the default; GetPriority takes the highest flag that is set, so several true
		/// flags do not conflict.
		/// </summary>
		public bool PriorityLow { get; set; } = true;

		public List<DialogButtonDefinition> DialogButtonDefinitions { get; } = new List<DialogButtonDefinition>();

		public UserFeedbackDialogViewModel(IUserManagement userManagement, IUserFeedbackService userFeedbackService, IShell shell, IPathConfiguration pathConfiguration, ISoftwareInfo softwareInfo, INotificationService notificationService, IWindowManager windowManager, IMailToHelper mailToHelper, IClipboard clipboard) {
			_userManagement = userManagement;
			_userFeedbackService = userFeedbackService;
			_shell = shell;
			_pathConfiguration = pathConfiguration;
			_softwareInfo = softwareInfo;
			_notificationService = notificationService;
			_windowManager = windowManager;
			_mailToHelper = mailToHelper;
			_clipboard = clipboard;

			// The button starts disabled because the subject starts empty; its callback runs
			// SendTicket.
			_sendButton = new DialogButtonDefinition("Send", null, null, async () => await SendTicket(), false) {IsEnabled = false};
			DialogButtonDefinitions.Add(_sendButton);
		}

		/// <summary>
		/// Builds a ticket from the current fields, the current user and a new GUID id, then
		/// submits it. A failure during submission is logged and handed to HandleFailedTicket
		/// instead of propagating.
		/// </summary>
		public async Task SendTicket() {
			var ticket = new Ticket {
				Subject = Subject,
				Description = Description,
				User = _userManagement.CurrentUser.Username,
				Id = Guid.NewGuid().ToString(),
				Priority = GetPriority(),
				Type = GetTicketType(),
				Date = DateTime.Now,
				Version = _softwareInfo.ProductVersion,
				Variant = _softwareInfo.FeatureConfiguration
			};

			try {
				await SendInternal(ticket);
			} catch (Exception e) {
				Logger.Error(e, "Error in SendInternal");
				await HandleFailedTicket(ticket, e);
			}
		}

		public event EventHandler OnClosed;

		/// <summary>
		/// Only Subject is validated: null or at most five characters gives the message, so "Crash"
		/// (5) fails and "Crashs" (6) passes. Every other property returns null, meaning valid.
		/// </summary>
		public string this[string columnName] {
			get {
				string result = null;
				if (columnName == nameof(Subject)) {
					if (Subject == null || Subject.Length <= 5) {
						result = "Please enter a minimum of 6 characters.";
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Never assigned, so it stays null.
		/// </summary>
		public string Error { get; }

		/// <summary>
		/// Selecting a type presets the attachments, and a bug turns all three on. The type setters
		/// raise no change notification, and clearing a type leaves the attachment flags untouched.
		/// </summary>
		public bool IsBug {
			get => _isBug;
			set {
				_isBug = value;
				if (_isBug) {
					IncludeScreenShot = true;
					IncludeLogFile = true;
					IncludeSystemInformation = true;
				}
			}
		}

		/// <summary>
		/// Feature requests keep only the screenshot.
		/// </summary>
		public bool IsFeatureRequest {
			get => _isFeatureRequest;
			set {
				_isFeatureRequest = value;
				if (_isFeatureRequest) {
					IncludeScreenShot = true;
					IncludeLogFile = false;
					IncludeSystemInformation = false;
				}
			}
		}

		/// <summary>
		/// Questions attach the screenshot and system information but not the log file.
		/// </summary>
		public bool IsQuestion {
			get => _isQuestion;
			set {
				_isQuestion = value;
				if (_isQuestion) {
					IncludeScreenShot = true;
					IncludeLogFile = false;
					IncludeSystemInformation = true;
				}
			}
		}

		public bool IncludeScreenShot {
			get => _includeScreenShot;
			set {
				_includeScreenShot = value;
				NotifyOfPropertyChange(nameof(IncludeScreenShot));
			}
		}

		public bool IncludeLogFile {
			get => _includeLogFile;
			set {
				_includeLogFile = value;
				NotifyOfPropertyChange(nameof(IncludeLogFile));
			}
		}

		public bool IncludeSystemInformation {
			get => _includeSystemInformation;
			set {
				_includeSystemInformation = value;
				NotifyOfPropertyChange(nameof(IncludeSystemInformation));
			}
		}

		public bool PriorityMedium { get; set; }

		public bool PriorityHigh { get; set; }

		public bool PriorityUrgent { get; set; }

		public string Description {
			get => _description;
			set {
				_description = value;
				NotifyOfPropertyChange(() => Description);
			}
		}

		public string Subject {
			get => _subject;
			set {
				// An equal value returns early, so neither a notification nor a button update
				// happens.
				if (Equals(value, _subject)) {
					return;
				}

				_subject = value;
				NotifyOfPropertyChange(nameof(Subject));
				// Same rule as the indexer: Send is enabled from six characters on.
				if (!string.IsNullOrEmpty(Subject) && Subject.Length > 5) {
					_sendButton.IsEnabled = true;
				} else {
					_sendButton.IsEnabled = false;
				}
			}
		}

		/// <summary>
		/// Prefills the dialog for an unexpected exception: bug type with all attachments, high
		/// priority, a fixed subject, and the message, full text and source in the description.
		/// IsQuestion defaults to true and GetTicketType checks it first, so it must be cleared for
		/// the ticket to count as a bug.
		/// </summary>
		public void InitWithException(Exception exception) {
			IsFeatureRequest = false;
			IsQuestion = false;
			IsBug = true;

			PriorityLow = false;
			PriorityMedium = false;
			PriorityHigh = true;
			PriorityUrgent = false;

			Subject = "Unexpected error occurred";
			Description = $"Message: {exception.Message}" +
			              "\n\n" + $"Exception: {exception}" +
			              "\n\n" + $"Source: {exception.Source}" + '\n';
		}

		/// <summary>
		/// Runs on every deactivation: raises OnClosed and clears subject and description, which
		/// also disables Send again. Type, priority and attachment choices carry over to the next
		/// opening.
		/// </summary>
		protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken) {
			OnClosed?.Invoke(this, EventArgs.Empty);
			Subject = string.Empty;
			Description = string.Empty;
			return Task.CompletedTask;
		}

		/// <summary>
		/// Fallback after a failed submit: copies a mail-ready text of the ticket to the clipboard
		/// and asks whether to open the default mail program with it. If opening the mail program
		/// fails, an error dialog shows the reason. A dialog result of null counts as no, through
		/// GetValueOrDefault.
		/// </summary>
		private async Task HandleFailedTicket(Ticket ticket, Exception e) {
			string ticketContent = BuildTicketContent(ticket, e);
			_clipboard.SetText(ticketContent);

			var vm = new DialogViewModel("Error submitting your request",
										 "Could not connect to the Lorsavo service.\n\nAlternatively you can send the request per mail to support@vendor.example.\nYour request has been copied to the clipboard.\nDo you want to open a prefilled mail in your default mail program?",
										 DialogSize.Small, DefaultButtons.YesAndNo);
			
			bool? result = await _windowManager.ShowDialogAsync(vm);
			if (result.GetValueOrDefault()) {
				try {
					_mailToHelper.SendWithDefaultMailProgram("support@vendor.example", ticket.Subject, ticketContent);
				} catch (Exception e1) {
					string message = "Error opening default mail program: " + e1.Message;
					Logger.Error(e1, message);
					await _windowManager.ShowDialogAsync(new DialogViewModel("Error", message, DialogSize.Small), null);
				}
			}
		}

		/// <summary>
		/// Plain-text form of the ticket for mail. Priority, type and time are read again from the
		/// current dialog state and the clock, not from the ticket, and the exception's full text
		/// is appended last.
		/// </summary>
		private string BuildTicketContent(Ticket ticket, Exception exception) {
			var sb = new StringBuilder();

			sb.AppendLine("Dear RALRAREX Support,");
			sb.AppendLine("");
			sb.AppendLine("please have a look at my problem:");
			sb.AppendLine("");
			sb.AppendLine($"Username: {ticket.User}");
			sb.AppendLine($"Subject: {ticket.Subject}");
			sb.AppendLine($"Priority: {GetPriority()}");
			sb.AppendLine($"Type: {GetTicketType()}");
			sb.AppendLine($"Time: {DateTime.Now}");
			sb.AppendLine($"Version: {_softwareInfo.ProductVersion}");
			sb.AppendLine($"Variant: {_softwareInfo.FeatureConfiguration}");
			sb.AppendLine($"Description:");
			sb.AppendLine(ticket.Description);
			sb.AppendLine("");
			sb.AppendLine("");
			sb.AppendLine("There was an error sending the ticket from the RALRAREX:");
			sb.AppendLine($"{exception}");

			return sb.ToString();
		}

		#region Private

		/// <summary>
		/// Checks question, then feature request, then bug, so if several flags are true the
		/// earliest wins; with none set the type is Undefined.
		/// </summary>
		private TicketType GetTicketType() {
			if (IsQuestion) {
				return TicketType.Question;
			}

			if (IsFeatureRequest) {
				return TicketType.FeatureRequest;
			}

			if (IsBug) {
				return TicketType.Bug;
			}

			return TicketType.Undefined;
		}

		/// <summary>
		/// The highest set flag wins, in the order urgent, high, medium, low; with none set the
		/// result is Undefined.
		/// </summary>
		private Priority GetPriority() {
			if (PriorityUrgent) {
				return Priority.Urgent;
			}

			if (PriorityHigh) {
				return Priority.High;
			}

			if (PriorityMedium) {
				return Priority.Medium;
			}

			if (PriorityLow) {
				return Priority.Low;
			}

			return Priority.Undefined;
		}

		/// <summary>
		/// Writes the ticket folder and starts the submit, showing a progress notification bound to
		/// that task and then an info notification with the returned id. On failure it shows a
		/// warning with the error message and rethrows, so SendTicket runs the fallback. The
		/// finally block deletes the folder and its contents either way; if the folder was never
		/// created, ticketDirectory is null and nothing is deleted.
		/// </summary>
		private async Task SendInternal(Ticket ticket) {
			DirectoryInfo ticketDirectory = null;
			try {
				ticketDirectory = CreateTicketDirectory(ticket);
				var submitTask = _userFeedbackService.Submit(ticketDirectory);
				_notificationService.Notify(submitTask, new TaskOptions("Processing your request.", "This may take a few seconds."), new DisplayOptions(false, DisplayDuration.For30Seconds));
				int id = await submitTask;
				_notificationService.NotifyInfo(TextYourTicketWasSubmitted, $"You can refer to using the ticket ID {id}", new DisplayOptions(DisplayDuration.For1Minute));
			} catch (Exception e) {
				var sb = new StringBuilder();
				sb.AppendLine(DetailsTextYourTicketWasNotSubmitted);
				sb.AppendLine($"Error: {e.Message}");
				_notificationService.NotifyWarning(TextYourTicketWasNotSubmitted, sb.ToString(), new DisplayOptions(DisplayDuration.For1Minute));
				throw;
			} finally {
				if (ticketDirectory is {Exists: true}) {
					ticketDirectory.Delete(true);
				}
			}
		}

		private DirectoryInfo CreateTicketDirectory(Ticket ticket) {
			// The folder name is the ticket's GUID, so each send gets a new folder. SaveTicketData
			// rethrows and aborts the send, while each optional attachment only logs its own
			// failure and the submit goes on without it.
			var ticketDirectoryInfo = Directory.CreateDirectory(Path.Combine(_pathConfiguration.TempPath, ticket.Id));
			if (ticketDirectoryInfo.Exists) {
				SaveTicketData(ticket, ticketDirectoryInfo);
				if (IncludeScreenShot) {
					SaveScreenshot(ticketDirectoryInfo);
				}
				if (IncludeLogFile) {
					SaveLogFile(ticketDirectoryInfo);
				}
				if (IncludeSystemInformation) {
					SaveSystemInformationFile(ticketDirectoryInfo);
				}
			}

			return ticketDirectoryInfo;
		}

		private void SaveTicketData(Ticket ticket, DirectoryInfo ticketDirectoryInfo) {
			try {
				string ticketJson = JsonConvert.SerializeObject(ticket, Formatting.Indented);
				File.WriteAllText(Path.Combine(ticketDirectoryInfo.FullName, "ticket.json"), ticketJson);
			} catch (Exception e) {
				Logger.Error(e, "Error in SaveTicketData");
				throw;
			}
		}

		private void SaveLogFile(DirectoryInfo ticketDirectoryInfo) {
			try {
				// Only the log named with today's date as yyyyMMdd is attached; if that file does
				// not exist, nothing is copied.
				var logFilePath = Path.Combine(_pathConfiguration.DataPath, "logs", $"log-{DateTime.Today:yyyyMMdd}.xlog");
				var logFileInfo = new FileInfo(logFilePath);
				if (logFileInfo.Exists) {
					logFileInfo.CopyTo(Path.Combine(ticketDirectoryInfo.FullName, "logfile.xlog"));
				}
			} catch (Exception e) {
				Logger.Error(e, "Error in SaveLogFile");
			}
		}

		private void SaveScreenshot(DirectoryInfo ticketDirectoryInfo) {
			try {
				// Nothing is saved when the shell is not view-aware or its view is not a
				// UIElement.
				if (_shell is IViewAware shellViewAware && shellViewAware.GetView() is UIElement view) {
					BitmapSource screenshot = view.TakeScreenshot();
					var encoder = new PngBitmapEncoder();
					encoder.Frames.Add(BitmapFrame.Create(screenshot));
					using var stream = File.OpenWrite(Path.Combine(ticketDirectoryInfo.FullName, "screenshot.png"));
					encoder.Save(stream);
				}
			} catch (Exception e) {
				Logger.Error(e, "Error in SaveScreenshot");
			}
		}

		private void SaveSystemInformationFile(DirectoryInfo ticketDirectoryInfo) {
			try {
				// Each loaded assembly is recorded by its full name, including its version.
				var assemblies = AppDomain.CurrentDomain.GetAssemblies().Select(a => $"{a.GetName()}");
				var systemInfo = new {
					MachineName = Environment.MachineName,
					OperatingSystem = System.Runtime.InteropServices.RuntimeInformation.OSDescription,
					EnvironmentVersion = Environment.Version,
					CPU = Env.GetCpuInfos(),
					GPU = Env.GetGpuInfo(),
					Assemblies = assemblies
				};
				string systemInfoJson = JsonConvert.SerializeObject(systemInfo, Formatting.Indented);
				File.WriteAllText(Path.Combine(ticketDirectoryInfo.FullName, "systemInfo.json"), systemInfoJson);
			} catch (Exception e) {
				Logger.Error(e, "Error in SaveSystemInformationFile");
			}
		}
		#endregion
	}
}
