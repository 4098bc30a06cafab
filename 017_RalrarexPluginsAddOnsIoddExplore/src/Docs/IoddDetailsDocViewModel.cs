/*
 * Shows an IODD on the details page. Every dependency is passed unchanged to IoddDocBaseViewModel,
 * which does all loading and tab handling; this class only adds the page association.
 */
using Ralrarex.Common.Devices.IoLink.DeviceMenu;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.Logging;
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
    public class IoddDetailsDocViewModel : IoddDocBaseViewModel
    {
        /// <summary>
        /// The process data item generator is optional here and defaults to null. The base
        /// constructor takes it before the context item providers, which is the reverse of this
        /// parameter order.
        /// </summary>
        public IoddDetailsDocViewModel(
            IPinningService pinningService,
            IIoddStandardValues standardValues,
            ITreeViewExpansionReminder treeViewExpansionReminder,
            IIoddManager ioddManager,
            ISensorVariableFactory sensorVariableFactory,
            INotificationService notificationService,
            IClipboard clipboard,
            IIolDeviceMenuFactory deviceMenuFactory,
            IWindowManager windowManager,
            IEnumerable<IDeviceTableContextItemProvider> contextItemProviders,
            IProcessDataItemGenerator processDataItemGenerator = null)
            : base(pinningService, standardValues, treeViewExpansionReminder, ioddManager, sensorVariableFactory, notificationService, clipboard, deviceMenuFactory, windowManager, processDataItemGenerator, contextItemProviders)
        {
        }

        public override bool IsAssociatedWithItem(Common.PluginInterfaces.IAssociableItem item)
        {
            // Associates this document with IoddDetailsPage only.
            return item is IoddDetailsPage;
        }
    }
}
