/*
 * Base for device management groups: subclasses supply the removal action and may disable the
 * remove button, and each change of current item refreshes every bound property.
 */
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    public abstract class DeviceManagementViewModel : GroupContentViewModelBase
    {
        public override string DisplayName => "Device Management";

        public abstract Task RemoveDevice();

        public bool IsRemoveButtonEnabled { get; protected set; } = true;

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);
            this.Refresh();
        }
    }
}
