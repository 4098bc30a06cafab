/*
 * Keeps one pinning context per Iodd and persists pins as unique ids. GetContext creates each
 * context on first request and caches it, so Store and ApplyPinning work on the same context that
 * callers already hold. Store writes the ids of pinned items to a PinningConfiguration keyed by
 * the Iodd's PhysicalFileName. ApplyPinning clears the context, reads that list back, and searches
 * the given item trees for matching ids.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;

    using Ralrarex.Common.Configuration;
    using Ralrarex.Common.Import.IoLink;

    public class PinningService
    {
        private readonly IConfigurationService _configurationService;

        /// <summary>
        /// Lookup uses the Iodd's Equals and GetHashCode.
        /// </summary>
        private readonly Dictionary<Iodd, IPinningContext> _contexts = new Dictionary<Iodd, IPinningContext>();

        public PinningService(IConfigurationService configurationService)
        {
            _configurationService = configurationService;
        }

        public IPinningContext GetContext(Iodd iodd)
        {
            if (_contexts.ContainsKey(iodd))
            {
                return _contexts[iodd];
            }

            PinningContext context = new PinningContext();
            _contexts.Add(iodd, context);
            return context;
        }

        public void Store(Iodd iodd)
        {
            IPinningContext context = GetContext(iodd);

            if (context != null)
            {
                PinningConfiguration config = new PinningConfiguration();
                // Only items implementing IPinnable contribute an id. Any other pinned item is
                // left out of the stored list and will not be restored.
                config.AddRange(context.Items.OfType<IPinnable>().Select(v => v.UniqueId).ToList());
                _configurationService.SetConfig(config, iodd.PhysicalFileName);
            }
        }

        public void ApplyPinning(Iodd iodd, IEnumerable<IIoddItem> items)
        {
            IPinningContext context = GetContext(iodd);
            if (context == null)
            {
                return;
            }

            // The context is cleared first, so pins made before this call and not in the stored
            // list are dropped. Reset raises no ItemsChanged, so the first restored pin is what
            // notifies listeners.
            context.Reset();
            // Every stored id is searched in every root. An id that finds no item is skipped
            // silently, and one matching items in several roots pins each of them.
            foreach (string pinnedItem in _configurationService.GetConfig<PinningConfiguration>(iodd.PhysicalFileName))
            {
                foreach (IIoddItem root in items)
                {
                    TryPinItem(pinnedItem, root, context);
                }
            }
        }

        /// <summary>
        /// Depth-first search. Parameter and button items are leaves compared by UniqueId. Only
        /// node items recurse, and only through VisibleChildren, so hidden children are never
        /// matched. The type checks run in order, so an item that is both a parameter and a node is
        /// treated only as a parameter. A match stops only that branch, so siblings are still
        /// searched and every item carrying the id is pinned.
        /// </summary>
        private static void TryPinItem(string name, IIoddItem root, IPinningContext pinningContext)
        {
            if (root is IIoddParameterViewModel ioddItem)
            {
                if (ioddItem.UniqueId == name)
                {
                    pinningContext.Pin(ioddItem);
                    return;
                }
            }
            else if (root is IoddButtonViewModel ioddButtonItem)
            {
                if (ioddButtonItem.UniqueId == name)
                {
                    pinningContext.Pin(ioddButtonItem);
                    return;
                }
            }
            else if (root is IIoddNodeItem node)
            {
                // Only go deeper in the tree if it's a node
                foreach (IIoddItem child in node.VisibleChildren)
                {
                    TryPinItem(name, child, pinningContext);
                }
            }
        }
    }
}
