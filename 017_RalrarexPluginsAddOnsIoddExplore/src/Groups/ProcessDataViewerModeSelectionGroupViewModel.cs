/*
 * Offers a settings group with a compact-mode switch for the process data viewer, shown only while
 * a process data viewer tab is selected. It remembers the associated document and pushes the
 * switch state to it on association and on every actual change.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups
{
    public class ProcessDataViewerModeSelectionGroupViewModel : GroupContentViewModelBase, IDependOnSelectedTab
    {
        private bool _compactModeEnabled;
        private ISupportProcessDataViewerCompactMode _viewerDoc;
        
        public override string DisplayName => "Settings";

        public override int SortingIndex => 1;

        /// <summary>
        /// HandleCompactMode runs only when Set reports a change, so assigning the current value
        /// does nothing.
        /// </summary>
        public bool CompactModeEnabled
        {
            get => _compactModeEnabled;
            set
            {
                if (!Set(ref _compactModeEnabled, value))
                {
                    return;
                }

                HandleCompactMode();
            }
        }

        public void SetTab(ITabItem tab)
        {
            IsVisible = tab is ProcessDataViewerTabItemViewModel;
        }

        /// <summary>
        /// Associating also applies the current switch state to the new document right away.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            if (doc is not ISupportProcessDataViewerCompactMode viewerDoc)
            {
                return false;
            }

            _viewerDoc = viewerDoc;
            HandleCompactMode();
            return true;
        }

        private void HandleCompactMode()
        {
            _viewerDoc.HandleCompactMode(CompactModeEnabled);
        }
    }
}
