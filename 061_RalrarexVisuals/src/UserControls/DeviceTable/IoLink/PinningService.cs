/*
 * Keeps one pinning context per IODD and moves its pins to and from configuration keyed by the
 * IODD's physical file name. Store writes the UniqueId of each pinned item that implements
 * IPinnable. ApplyPinning resets the context, reads the saved ids and walks the given item trees,
 * pinning every parameter or button whose UniqueId matches. GetContext creates a context on first
 * request, so its callers here never see null.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink;

public class PinningService : IPinningService
{
    private readonly IConfigurationService _configurationService;
    /// <summary>
    /// Keyed by the Iodd object itself, and entries are never removed.
    /// </summary>
    private readonly Dictionary<Iodd, IPinningContext> _contexts = [];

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

        PinningContext result = new();
        _contexts.Add(iodd, result);

        return result;
    }

    public void Store(Iodd iodd)
    {
        IPinningContext? context = GetContext(iodd);
        if (context != null)
        {
            PinningConfiguration configuration = new();
            // Pinned items that do not implement IPinnable are left out of the saved list.
            configuration.AddRange(context.Items.OfType<IPinnable>().Select(v => v.UniqueId).ToList());

            _configurationService.SetConfig(configuration, iodd.PhysicalFileName);
        }
    }

    public void ApplyPinning(Iodd iodd, IEnumerable<IItemViewModel> items)
    {
        IPinningContext? context = GetContext(iodd);

        if (context == null)
        {
            return;
        }

        // Reset clears earlier pins silently, and each Pin call below then raises ItemsChanged.
        context.Reset();
        IEnumerable<string> pinned = _configurationService.GetConfig<PinningConfiguration>(iodd.PhysicalFileName);
        // The work grows with the saved ids times the tree size. A saved id matching no item is
        // ignored, and Pin skips repeats.
        foreach (string name in pinned)
        {
            foreach (IItemViewModel item in items)
            {
                TryPinItem(name, item, context);
            }
        }
    }

    /// <summary>
    /// Parameters and buttons are leaves: they are checked but never descended into. Composites
    /// recurse only into VisibleChildren, so hidden children are never pinned.
    /// </summary>
    private static void TryPinItem(string name, IItemViewModel root, IPinningContext pinningContext)
    {
        if (root is IParameterViewModel parameter)
        {
            if (parameter.UniqueId == name)
            {
                pinningContext.Pin(parameter);
            }

            return;
        }

        if (root is ButtonViewModel button)
        {
            if (button.UniqueId == name)
            {
                pinningContext.Pin(button);
            }

            return;
        }

        if (root is ICompositeItemViewModel composite)
        {
            foreach (IItemViewModel child in composite.VisibleChildren)
            {
                TryPinItem(name, child, pinningContext);
            }
        }
    }
}
