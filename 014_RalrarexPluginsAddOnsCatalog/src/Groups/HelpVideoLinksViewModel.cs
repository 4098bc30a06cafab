/*
 * Supplies a help-video group for the device document when the link service has catalog links for
 * the selected item. The association check builds one ExternalLinkViewModel per matching link and
 * reports whether there were any, so the group is shown only when videos exist.
 */
using System.Collections.ObjectModel;
using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Plugins.AddOns.Catalog.ItemSelector;
using System.Linq;
using Ralrarex.Common.Services.Update;

namespace Ralrarex.Plugins.AddOns.Catalog.Groups
{
    public class HelpVideoLinksViewModel : GroupContentViewModelBase
    {
        private readonly ILinkService _linkService;

        public override string DisplayName => "Help Videos";
        public override int SortingIndex => 1;
        public ObservableCollection<ExternalLinkViewModel> ExternalLinkViewModels { get; set; } = new ObservableCollection<ExternalLinkViewModel>();

        public HelpVideoLinksViewModel(ILinkService linkService)
        {
            _linkService = linkService;
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Both conditions are needed because the item id comes from the document's current
            // selector entry, not from the item argument.
            if (doc is Docs.ICatalogDeviceDocViewModel deviceDoc
                && deviceDoc.CurrentItem is SelectorEntryViewModel entry)
            {
                return Initialize(entry.Item.Id);
            }

            return false;
        }

        private bool Initialize(int itemId)
        {
            return CheckAndCreateMasterHelpVideoLinks(itemId);
        }

        private bool CheckAndCreateMasterHelpVideoLinks(int itemId)
        {
            var collection = _linkService.GetLinks(m => m.IsCatalogLink(itemId)).ToList();

            if (collection.Any())
            {
                // A new collection is assigned rather than cleared, so the change notification
                // below is what lets the view pick it up; when no links match, the previous
                // collection is left as it is.
                ExternalLinkViewModels = new ObservableCollection<ExternalLinkViewModel>();
                foreach (var item in collection)
                {
                    ExternalLinkViewModels.Add(new ExternalLinkViewModel(_linkService, item, true, (IProcessRunner)null, false));
                }
                NotifyOfPropertyChange(nameof(ExternalLinkViewModels));
                return true;
            }
            return false;
        }
    }
}
