/*
 * About-dialog tab listing the third-party license entries gathered from every injected source and
 * showing the text of the selected one. The list is built once, sorted by component name, on the
 * first activation. Selecting an entry reads its license text from an embedded resource in this
 * assembly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Ui.Licenses;
using Ralrarex.Common.Licensing;

using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels {
	public sealed class ThirdPartyLicensesViewModel : Screen, IAboutDialogItem, ITabItem {
		private readonly IEnumerable<ILicenseInfoSource> _sources;
		private OpenSourceLicenseInfo _selectedLicense;

		public ThirdPartyLicensesViewModel(IEnumerable<ILicenseInfoSource> sources) {
			_sources = sources;
			DisplayName = "Third Party Licenses";
		}

		public List<OpenSourceLicenseInfo> Licenses { get; private set; }

		public string LicenseText { get; private set; }

		protected override Task OnActivateAsync(CancellationToken cancellationToken) {
			// Later activations keep the existing list and selection, because Licenses is no
			// longer null.
			if (Licenses == null) {
				Licenses = _sources.SelectMany(s => s.LicenseInfos).OrderBy(s => s.ComponentName).ToList();
				NotifyOfPropertyChange(nameof(Licenses));
				// The first entry is selected automatically; with no entries the selection is null
				// and the text is empty.
				SelectedLicense = Licenses?.FirstOrDefault();
			}
			return Task.CompletedTask;
		}

		public OpenSourceLicenseInfo SelectedLicense {
			get => _selectedLicense;
			set {
				_selectedLicense = value;
				// The entry's LicenseText holds a resource name, not the text itself; clearing the
				// selection clears the shown text.
				LicenseText = _selectedLicense != null ? Resource.ReadResourceFile(Assembly.GetExecutingAssembly(), _selectedLicense.LicenseText) : string.Empty;
				NotifyOfPropertyChange(() => SelectedLicense);
				NotifyOfPropertyChange(() => LicenseText);
			}
		}

		public int SortingIndex => 10;
	}
}
