/*
 * Hosts a device-creation parameters view model as a dialog screen and supplies its header and
 * buttons. The buttons come from the hosted view model when it defines its own. Otherwise a
 * Connect button with a true result flag and a Cancel button with false are built from resource
 * geometries.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Resources;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Common.ViewModels;
using System.Windows.Media;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation
{
    public class ConnectionDialogViewModel : Screen, IHaveOwnDialogButtons
    {
        public ConnectionDialogViewModel(IResourceManager resourceManager, IDeviceFactory deviceFactory, IDeviceCreationParametersViewModel deviceCreationParameters)
        {
            DeviceCreationParameters = deviceCreationParameters;
            if (DeviceCreationParameters is IHaveOwnDialogButtons hasOwnButtons)
            {
                // The hosted view model's list instance is reused, so both objects share one
                // button list.
                DialogButtonDefinitions = hasOwnButtons.DialogButtonDefinitions;
            }
            else
            {
                DialogButtonDefinitions = new List<DialogButtonDefinition>
                                          {
                                              new DialogButtonDefinition("Connect", resourceManager.GetResource<Geometry>("GSearchMaster"), true),
                                              new DialogButtonDefinition("Cancel", resourceManager.GetResource<Geometry>("GX"), false)
                                          };
            }
            // For example, a factory whose display name is "Serial" gives the header "Connection
            // settings for Serial".
            DialogHeader = "Connection settings for " + deviceFactory.Description.DisplayName;
        }

        public string DialogHeader { get; }

        public IDeviceCreationParametersViewModel DeviceCreationParameters { get; }

        public List<DialogButtonDefinition> DialogButtonDefinitions { get; }
    }
}
