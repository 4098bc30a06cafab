/*
 * Module that also exposes a builder for its item selector.
 */
using System;

namespace Ralrarex.Common.PluginInterfaces.AddOn
{
    public interface IModuleWithItemSelector : IModule, IDisposable
    {
        IItemSelectorBuilder ItemSelectorBuilder { get; }
    }
}
