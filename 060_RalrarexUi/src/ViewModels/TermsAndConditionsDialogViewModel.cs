/*
 * Dialog screen that shows the embedded terms and conditions text and records whether the user
 * accepted them before closing. The expiry notice and the terms text both fall back to an empty
 * string when reading them fails.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

using Ralrarex.Common.App;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;

using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels {
	public class TermsAndConditionsDialogViewModel : Screen {
		public TermsAndConditionsDialogViewModel() {
			DisplayName = "Terms and conditions";
		}

		public string Title => AppSettings.Instance.GetAppSetting("MainWindowTitle");

		public string ExpirationInfo {
			get {
				try {
					var toggle = AppSettings.Instance.GetFeatureToggle("LicenseValidUntilFeature");
					var validUntil = DateTime.Parse(toggle);
					// The notice appears only when the date is less than 365 days away: a date ten
					// months ahead shows it, one two years ahead does not, and past dates also
					// show it.
					if (validUntil.Subtract(DateTime.Now).TotalDays < 365) {
						return "This software will run until " + validUntil.ToShortDateString();
					}
				} catch {
					/* ignored */
				}

				return string.Empty;
			}
		}

		public string TermsAndConditions {
			get {
				try {
					return Resource.ReadResourceFile(Assembly.GetExecutingAssembly(), "Ralrarex.Ui.Assets.TermsAndConditions.txt");
				} catch {
					/* ignored */
				}

				return string.Empty;
			}
		}

		public bool ConditionsAccepted { get; private set; }

		public async void AcceptAndContinue() {
			Logger.Info("Terms and conditions accepted.");
			ConditionsAccepted = true;
			await TryCloseAsync();
		}

		/// <summary>
		/// Closing through Exit leaves ConditionsAccepted false, which is how a refusal differs
		/// from acceptance.
		/// </summary>
		public async void Exit() {
			await TryCloseAsync();
		}

		private static readonly ILogger Logger = Common.Logging.Logger<TermsAndConditionsDialogViewModel>.Create();
	}
}
