/*
 * Adds a "Further Information" group to the device document with four link commands into the
 * product's page, resolved from the selected item's id. The association check runs Initialize,
 * which stores the resolved address and rebuilds or clears Links, and then reports whether an
 * address was found.
 */
using System.Collections.ObjectModel;
using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.Services.LorsavoUri;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Catalog.ItemSelector;
using Ralrarex.Common.Services.Update;

namespace Ralrarex.Plugins.AddOns.Catalog.Groups
{
    public class ProductLinksViewModel : GroupContentViewModelBase
    {
        private readonly ILorsavoUriService _lorsavoUriService;
        private readonly IProcessRunner _processRunner;
        private string _uri;

        public override string DisplayName => "Further Information";
        public override int SortingIndex => 1;

        public ObservableCollection<NamedCommand> Links { get; private set; }

        public ProductLinksViewModel(ILorsavoUriService lorsavoUriService, IProcessRunner processRunner)
        {
            _lorsavoUriService = lorsavoUriService;
            _processRunner = processRunner;
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            if (doc is Docs.ICatalogDeviceDocViewModel deviceDoc
                && deviceDoc.CurrentItem is SelectorEntryViewModel entry)
            {
                Initialize(entry.Item.Id);
                // This returns false when no page resolves. In that case Links is cleared to null.
                return !string.IsNullOrEmpty(_uri);
            }

            return false;
        }

        private void Initialize(int itemId)
        {
            // Null and empty results are treated alike as no page.
            _uri = _lorsavoUriService.Resolve(itemId);
            if (!string.IsNullOrEmpty(_uri))
            {
                // Each command targets a section of the same page; the names shown to the user
                // differ from the anchors, e.g. Downloads uses downloadid.
                Links = new ObservableCollection<NamedCommand>
                {
                    CreateNamedCommand("Downloads",   "downloadid"),
                    CreateNamedCommand("Diagrams", "diagramsid"),
                    CreateNamedCommand("Drawings", "drawingsid"),
                    CreateNamedCommand("Accessories", "accessoriesid"),
                };
                NotifyOfPropertyChange(nameof(Links));
            }
            else
            {
                Links = null;
                NotifyOfPropertyChange(nameof(Links));
            }
        }

        private NamedCommand CreateNamedCommand(string name, string extension)
        {
            // For a resolved address P and the extension diagramsid this gives P#diagramsid. The
            // lambda captures this local copy, so a later change to _uri leaves existing commands
            // pointing at their original address.
            var uri = _uri + "#" + extension;
            return new NamedCommand(name, () => _processRunner.RunProcess(uri), uri);
        }
    }
}
