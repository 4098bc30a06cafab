/*
 * Shows an IODD on the info page. All dependencies go unchanged to IoddDocBaseViewModel, which
 * loads the IODD and handles the tabs; this class only decides which page it belongs to.
 */
using Ralrarex.Common.Devices.IoLink.DeviceMenu;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.IoddExplorer.Pages;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink;
using Ralrarex.Visuals.Utils;
using Ralrarex.Visuals.Utils.ProcessDataViewer;
using Caliburn.Micro;
using System.Collections.Generic;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Docs
{
    public class IoddInfoDocViewModel : IoddDocBaseViewModel
    {
        /// <summary>
        /// Here the context item providers are optional and default to null, while the process data
        /// item generator must be given. This is the reverse of the details document.
        /// </summary>
        public IoddInfoDocViewModel(
            IPinningService pinningService,
            IIoddStandardValues standardValues,
            ITreeViewExpansionReminder treeViewExpansionReminder,
            IIoddManager ioddManager,
            ISensorVariableFactory sensorVariableFactory,
            INotificationService notificationService,
            IClipboard clipboard,
            IIolDeviceMenuFactory deviceMenuFactory,
            IWindowManager windowManager,
            IProcessDataItemGenerator processDataItemGenerator,
            IEnumerable<IDeviceTableContextItemProvider> contextItemProviders = null)
            : base(pinningService, standardValues, treeViewExpansionReminder, ioddManager, sensorVariableFactory, notificationService, clipboard, deviceMenuFactory, windowManager, processDataItemGenerator, contextItemProviders)
        {
        }

        public override bool IsAssociatedWithItem(Common.PluginInterfaces.IAssociableItem item)
        {
            // Associates this document with IoddInfoPage only.
            return item is IoddInfoPage;
        }
    }
}
