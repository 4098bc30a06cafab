/*
 * Tab that lists third-party licenses gathered from every registered source, sorted by component
 * name, with the first entry selected at construction. Selecting an entry loads its text from an
 * embedded resource of the executing assembly and raises notifications for both the selection and
 * the text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Licensing;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels
{
    public sealed class LicensesViewModel : PropertyChangedBase, ITabItem
    {        
        private OpenSourceLicenseInfo _selectedLicense;

        public LicensesViewModel(Lazy<IEnumerable<ILicenseInfoSource>> sources)
        {
            // Reading Value creates the sources now, so they are enumerated once at construction;
            // with no entries the list is empty and the selection stays null.
            Licenses = sources.Value.SelectMany(s=> s.LicenseInfos)
                .OrderBy(s=>s.ComponentName).ToList();
            NotifyOfPropertyChange(nameof(Licenses));
            SelectedLicense = Licenses?.FirstOrDefault();
        }

        public List<OpenSourceLicenseInfo> Licenses { get; }
        public string LicenseText { get; private set; }
        public OpenSourceLicenseInfo SelectedLicense
        {
            get
            {
                return _selectedLicense;
            }
            set
            {
                _selectedLicense = value;
                // The entry's LicenseText is used as the resource name to read, and clearing the
                // selection clears the text.
                LicenseText = _selectedLicense == null ? null : Resource.ReadResourceFile(Assembly.GetExecutingAssembly(),
                    _selectedLicense.LicenseText);
                NotifyOfPropertyChange(() => SelectedLicense);
                NotifyOfPropertyChange(() => LicenseText);
            }
        }
        public string DisplayName => "Third Party Licenses";

        /// <summary>
        /// Holds nothing that needs releasing, so disposal does nothing.
        /// </summary>
        public void Dispose() { }
    }
}
