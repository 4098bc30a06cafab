using System;
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Common.Communication.Events
{
    /// <summary>
    /// Tells the main screen that the pages of this item of the module (e.g. after a device was
    /// connected to it) have to be listed again.
    /// </summary>
    public class RequestCurrentItemRefreshEvent
    {
        public RequestCurrentItemRefreshEvent(IItemModelContainer item, Type moduleType)
        {
            Item = item;
            ModuleType = moduleType;
        }

        public IItemModelContainer Item { get; }

        public Type ModuleType { get; }
    }
}
