/*
 * Document view model contract that also depends on the selected item and exposes one device entry
 * with two identifiers.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.AddOns.Catalog.Docs;

public interface ICatalogDeviceDocViewModel : IDocViewModel, IDependOnSelectedItem
{
    IDeviceViewModel EntryVm { get; }
}

public interface IDeviceViewModel
{
    int Id { get; }
    string ProductId { get; }
}
