/*
 * Offers a connect-device action for the selected SDL interface in the SDL connection topology
 * document. UpdateCurrentItem stores the item when it is an ISdlInterface and announces
 * CanConnectDevice, which the view can use to enable the action. ConnectDevice then connects at
 * the default node id.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Sdl
{
    public class SdlAddDeviceViewModel : GroupContentViewModelBase
    {
        private ISdlInterface _sdlDevice;

        public override string DisplayName => "Connect device";
        public override int SortingIndex => 3;

        public bool CanConnectDevice => _sdlDevice != null;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The group is shown for every item in the SDL connection document except an
            // SdlCdcInterface.
            return doc is SdlConnectionTopologyDocViewModel && item.ItemModel is not SdlCdcInterface;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);
            // When the new item is not an ISdlInterface, the previously held device is cleared, so
            // the button is disabled.
            if(item.ItemModel is ISdlInterface sdlInterface)
            {
                _sdlDevice = sdlInterface;
            }
            else
            {
                _sdlDevice = null;
            }
            NotifyOfPropertyChange(nameof(CanConnectDevice));
        }

        public async void ConnectDevice()
        {
            // Uses the interface stored by the last UpdateCurrentItem; CanConnectDevice is false
            // whenever that is null.
            await _sdlDevice.ConnectDevice(SdlInterface.DefaultNodeId);
        }
    }
}
