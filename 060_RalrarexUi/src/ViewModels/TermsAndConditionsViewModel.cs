/*
 * About-dialog tab that shows the embedded terms and conditions text, with an error message in its
 * place if the resource cannot be read.
 */
using System.Reflection;

using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Utils;

using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels {
	public class TermsAndConditionsViewModel : PropertyChangedBase, IAboutDialogItem, ITabItem {
		public string DisplayName => "Terms and Conditions";

		public string TermsAndConditions {
			get {
				try {
					return Resource.ReadResourceFile(Assembly.GetExecutingAssembly(), "Ralrarex.Ui.Assets.TermsAndConditions.txt");
				} catch {
					/* ignored */
				}

				return "Error loading terms and conditions!";
			}
		}

		public int SortingIndex => 9;
	}
}
