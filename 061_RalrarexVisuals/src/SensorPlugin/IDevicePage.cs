using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Pages;

namespace Ralrarex.Visuals.SensorPlugin
{
    /// <summary>
    /// A page of one device: the program hands it the selected item, and it runs its device model's
    /// updates while it is active.
    /// </summary>
    public interface IDevicePage : IPage, IActivatablePage, IDependOnSelectedItem
    {
        bool IsActive { get; }
    }
}
