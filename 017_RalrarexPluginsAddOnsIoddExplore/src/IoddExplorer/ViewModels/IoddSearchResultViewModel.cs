/*
 * Wraps one IoddDevice search result for display. The constructor copies its identifying fields
 * and fixes the importability flag and its tooltip text. Setting IsSelected raises a property
 * change and then invokes SelectionChanged with the new value. The constructor leaves the Other*
 * and *Tooltip properties unset; SearchResultsViewModel fills them when it merges several results
 * into one row.
 */
using System;
using Ralrarex.Backend.Contracts;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.IoddExplorer.ViewModels
{
    public class IoddSearchResultViewModel : PropertyChangedBase
    {
        private bool _isSelected;

        public IoddSearchResultViewModel(IoddDevice searchResult, bool canBeImported)
        {
            CanBeImported = canBeImported;
            VendorName = searchResult.VendorName;
            VendorId = searchResult.VendorId;
            DeviceName = searchResult.DeviceName;
            DeviceId = searchResult.DeviceId;
            IoddVersion = searchResult.IoddVersion;
            ArticleNumber = searchResult.ArticleNumber;
            IoLinkRevision = searchResult.IoLinkRevision;
            // The tooltip is chosen once, because CanBeImported cannot change after construction.
            ToolTipText = CanBeImported ? "Select IODD for import" : "This IODD or a newer version already exists";
        }

        public bool CanBeImported { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
                // Runs on every assignment, even when the value is unchanged.
                SelectionChanged?.Invoke(this, value);
            }
        }

        public string ToolTipText { get; }

        /// <summary>
        /// A public delegate field rather than an event, so any holder can replace or invoke it
        /// directly.
        /// </summary>
        public EventHandler<bool> SelectionChanged;

        #region DisplayedProperties
        public string VendorName { get; set; }
        public int VendorId { get; set; }
        public string DeviceName { get; set; }
        public string OtherDeviceNames { get; set; }
        public string DeviceNameTooltip { get; set; }
        public int DeviceId { get; set; }
        public string IoddVersion { get; }
        public string ArticleNumber { get; }
        public string ArticleNumberTooltip { get; set; }
        public string OtherArticleNumbers { get; set; }
        public string IoLinkRevision { get; }
        #endregion
    }
}
