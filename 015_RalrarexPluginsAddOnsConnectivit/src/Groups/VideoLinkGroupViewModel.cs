/*
 * Decides whether a help-video group is shown for an IO-Link master or sensor, and builds its link
 * list as part of that check. In the master topology document, the link service is asked for links
 * matching the master type; in the sensor topology document, for links matching the vendor and
 * device ids. When any links match, ExternalLinkViewModels is replaced with a fresh collection,
 * the change is announced and the group is shown. When none match, the group is hidden and the
 * previous collection is left as it was.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceSummary;
using Ralrarex.Visuals.UserControls.ViewModels;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    public sealed class VideoLinkGroupViewModel : GroupContentViewModelBase
    {
        /// <summary>
        /// Replaced rather than cleared on each successful lookup, so the view must rebind to it
        /// after the property change notification.
        /// </summary>
        public ObservableCollection<ExternalLinkViewModel> ExternalLinkViewModels { get; set; } = new ObservableCollection<ExternalLinkViewModel>();

        private readonly ILinkService _linkService;

        public VideoLinkGroupViewModel(ILinkService linkService)
        {
            DisplayName = "Help Videos";
            _linkService = linkService;
        }

        public override int SortingIndex => 10;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The && short-circuits, so a link lookup runs only when the document type matches.
            // The sensor case is tried first.
            if (doc is SensorConnectionTopologyDocViewModel && CheckAndCreateSensorHelpVideoLinks(item))
            {
                return true;
            }
            if (doc is MasterConnectionTopologyDocViewModel && CheckAndCreateMasterHelpVideoLinks(item))
            {
                return true;
            }
            return false;
        }

        private bool CheckAndCreateMasterHelpVideoLinks(IItemModelContainer item)
        {
            if (!(item.ItemModel is IIoLinkMaster master))
            {
                return false;
            }

            var masterInfo = master.MasterInfo;

            // ToList runs the link query once, so Any and the loop below work on the same result.
            var links = _linkService.GetLinks(m => m.IsMasterInfoLink(masterInfo.MasterType)).ToList();

            if (links.Any())
            {
                // A new collection replaces the old one, so the explicit notification below is
                // what makes the view pick it up.
                ExternalLinkViewModels = new ObservableCollection<ExternalLinkViewModel>();
                foreach (var link in links)
                {
                    ExternalLinkViewModels.Add(new ExternalLinkViewModel(_linkService, link));
                }
                NotifyOfPropertyChange(nameof(ExternalLinkViewModels));
                return true;
            }
            return false;
        }

        private bool CheckAndCreateSensorHelpVideoLinks(IItemModelContainer item)
        {
            if (!(item.ItemModel is IIoLinkSensor sensor))
            {
                return false;
            }

            // A link counts only when it matches both the sensor's VendorId and its DeviceId.
            var links = _linkService.GetLinks(s => s.IsSensorInfoLink(sensor.VendorId, sensor.DeviceId)).ToList();

            if (links.Any())
            {
                ExternalLinkViewModels = new ObservableCollection<ExternalLinkViewModel>();
                foreach (var link in links)
                {
                    ExternalLinkViewModels.Add(new ExternalLinkViewModel(_linkService, link));
                }
                NotifyOfPropertyChange(nameof(ExternalLinkViewModels));
                return true;
            }
            return false;
        }
    }
}
