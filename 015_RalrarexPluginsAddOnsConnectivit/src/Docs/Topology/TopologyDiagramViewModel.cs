/*
 * Keeps a diagram of the device tree in step with the active device, the chosen layout and the
 * empty-port setting. Every rebuild goes through UpdateTopologyOnUIThreadAsync, which runs
 * UpdateTopology on the UI thread. That method clears Topology, detaches and disposes the previous
 * TopologyUpdateHandler's items, then asks the items factory for fresh items and a new handler
 * before laying out and fitting the diagram. Rebuilds are triggered by setting ActiveDevice, by
 * aggregator messages, by device-manager updates while active, and by the handler's UpdateNeeded.
 * The DiagramControl comes from the attached view, possibly after deferred loading; until it
 * arrives, layout, fit and zoom calls do nothing.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Configuration;
using Ralrarex.Plugins.AddOns.Connectivity.Events;
using Ralrarex.Visuals.Ex;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology
{
    /// <summary>
    /// Represents the view model for topology diagram.
    /// </summary>
    public abstract class TopologyDiagramViewModel : DocViewModelBase, IZoomable,
        IHandle<TopologyLayoutUpdateEvent>, IHandle<TopologyShowEmptyPortsUpdateEvent>
    {
        private readonly IConfigurationService _configurationService;
        private readonly IDeviceManager _deviceManager;
        private readonly ITopologyItemsFactory _topologyItemsFactory;

        private IDevice _activeDevice;
        private DiagramControl _topologyDiagram;
        /// <summary>
        /// Replaced on every rebuild and tied to that rebuild's items; null when the factory found
        /// the active device outside the workstation tree.
        /// </summary>
        private TopologyUpdateHandler _topologyUpdateHandler;

        /// <summary>
        /// Topology diagram items.
        /// </summary>
        public RangeObservableCollection<TopologyItemViewModel> Topology { get; } =
            new RangeObservableCollection<TopologyItemViewModel>();

        /// <summary>
        /// SetLayout reads this on each rebuild and on diagram load, so assigning it directly
        /// changes nothing until one of those happens, whereas UpdateLayout assigns it and
        /// rebuilds.
        /// </summary>
        public DiagramLayoutKind LayoutKind { get; set; } = DiagramLayoutKind.MindMap;

        /// <summary>
        /// Creates instance of the <see cref="TopologyDiagramViewModel"/>.
        /// </summary>
        protected TopologyDiagramViewModel(IDeviceManager deviceManager, ITopologyItemsFactory topologyItemsFactory,
            IEventAggregator eventAggregator, IConfigurationService configurationService)
        {
            _deviceManager = deviceManager;
            // Starting from the workstation, the factory's root, makes the first build show the
            // whole tree, since the active item then has no ancestors to clip around.
            _activeDevice = _deviceManager.Workstation;
            _topologyItemsFactory = topologyItemsFactory;
            _configurationService = configurationService;

            // Caliburn delivers both HandleAsync messages to this instance on the UI thread.
            eventAggregator.SubscribeOnUIThread(this);
        }

        public event EventHandler<ZoomRequestedEventArgs> ZoomRequested;

        public override string DisplayName => "Connection Topology";

        /// <summary>
        /// Reread from configuration on every access, so each rebuild uses the current flag.
        /// </summary>
        public bool ShowEmptyPorts => _configurationService
            .GetConfig<ConnectivityConfiguration>().ShowEmptyMasterPortsFlag;

        /// <summary>
        /// Gets or sets the active device.
        /// </summary>
        public IDevice ActiveDevice
        {
            get => _activeDevice;
            set
            {
                _activeDevice = value;
                // Every assignment rebuilds, even when the same device is assigned again.
                UpdateTopologyOnUIThreadAsync();
            }
        }

        /// <inheritdoc />
        public bool IsZoomActive => true;

        /// <inheritdoc />
        public double ZoomFactor => _topologyDiagram?.ZoomFactor ?? 1;

        /// <inheritdoc />
        public Task HandleAsync(TopologyLayoutUpdateEvent message, CancellationToken cancellationToken)
        {
            // Unlike the empty-ports message, a layout change rebuilds whether or not this
            // document is active.
            return UpdateLayout(message);
        }

        /// <inheritdoc />
        public Task HandleAsync(TopologyShowEmptyPortsUpdateEvent message, CancellationToken cancellationToken)
        {
            // An inactive document skips the rebuild and catches up when OnActivateAsync rebuilds
            // on activation.
            if (IsActive)
            {
                return UpdateTopologyOnUIThreadAsync();
            }

            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public void SetZoom(double zoomFactor)
        {
            // Before a diagram is attached, the requested zoom is dropped rather than stored.
            _topologyDiagram?.Do(x => x.ZoomFactor = zoomFactor);
        }

        /// <inheritdoc />
        public void ResetZoom()
        {
            // The reset level is 1.5, not 1, and lies inside the 0.25 to 3 range set in
            // ConfigureDiagram.
            SetZoom(1.5);
        }

        /// <inheritdoc />
        public void FitToScreen(double? minZoomFactor = null, double? maxZoomFactor = null)
        {
            // Both bounds are ignored; the diagram's own FitToDrawing decides the zoom.
            FitDiagramToDrawing();
        }

        /// <summary>
        /// Action for fitting diagram with all of its items to visible part of diagram.
        /// </summary>
        public Task FitDiagramToDrawing()
        {
            if (_topologyDiagram == null)
            {
                return Task.CompletedTask;
            }

            _topologyDiagram.FitToDrawing();
            // The zoom the diagram chose while fitting is reported to subscribers, so they follow
            // the fitted value.
            ZoomRequested?.Invoke(this, new ZoomRequestedEventArgs(_topologyDiagram.ZoomFactor));
            return Task.CompletedTask;
        }

        public override object GetView(object context = null)
        {
            return null;
        }

        protected Task UpdateLayout(TopologyLayoutUpdateEvent message)
        {
            LayoutKind = message.SelectedLayoutKind;
            return UpdateTopologyOnUIThreadAsync();
        }

        protected override void OnViewAttached(object view, object context)
        {
            // The diagram may sit inside deferred content; if that content is not created yet,
            // initialisation waits for DeferredContentLoaded.
            if (view is TopologyDiagramView topologyView)
            {
                if (topologyView.DeferredContent.Content is DiagramControl topologyDiagram)
                {
                    InitializeDiagram(topologyDiagram);
                }
                else
                {
                    topologyView.DeferredContent.DeferredContentLoaded += DeferredContent_DeferredContentLoaded;
                }
            }

            base.OnViewAttached(view, context);
        }

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            // Device-manager updates are only listened to between activation and deactivation;
            // changes made while inactive are picked up by the rebuild below.
            _deviceManager.DevicesUpdatedEvent += DeviceManagerOnDevicesUpdatedEvent;
            await UpdateTopologyOnUIThreadAsync();
            await base.OnActivateAsync(cancellationToken);
        }

        protected override async Task OnInitializeAsync(CancellationToken cancellationToken)
        {
            await UpdateTopologyOnUIThreadAsync();
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            _deviceManager.DevicesUpdatedEvent -= DeviceManagerOnDevicesUpdatedEvent;
            // Item-driven changes are ignored while inactive, but the old handler keeps its items
            // hooked until the next rebuild calls DisposeOldViewModels.
            _topologyUpdateHandler?.Do(x => x.UpdateNeeded -= TopologyUpdateHandler_UpdateNeeded);
            await base.OnDeactivateAsync(close, cancellationToken);
        }

        /// <summary>
        /// Updates topology.
        /// </summary>
        protected virtual async Task UpdateTopologyOnUIThreadAsync()
        {
            // Runs on the UI thread because UpdateTopology changes the bound Topology collection
            // and the diagram control.
            await Execute.OnUIThreadAsync(UpdateTopology);
        }

        private void DeferredContent_DeferredContentLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is DeferredContent deferredContent && deferredContent.Content is DiagramControl topologyDiagram)
            {
                // The handler removes itself, so one deferred load initialises the diagram once.
                deferredContent.DeferredContentLoaded -= DeferredContent_DeferredContentLoaded;
                InitializeDiagram(topologyDiagram);
            }
        }

        private void DeviceManagerOnDevicesUpdatedEvent(object sender, EventArgs e)
        {
            UpdateTopologyOnUIThreadAsync();
        }

        private Task UpdateTopology()
        {
            Topology.Clear();

            // UpdateNeeded is detached before the old items are disposed, so nothing raised
            // through the old handler during disposal starts another rebuild.
            _topologyUpdateHandler?.Do(x => x.UpdateNeeded -= TopologyUpdateHandler_UpdateNeeded);
            _topologyUpdateHandler?.DisposeOldViewModels();

            // ReSharper disable once PossibleMultipleEnumeration
            var (rootTopologyItems, topologyUpdateHandler) =
                _topologyItemsFactory.Create(ActiveDevice, ShowEmptyPorts);

            // ReSharper disable once PossibleMultipleEnumeration
            this.Topology.AddRange(rootTopologyItems);
            // When the active device is not under the workstation, the factory returns an empty
            // list and a null handler, leaving the diagram empty with no item subscription.
            _topologyUpdateHandler = topologyUpdateHandler;
            _topologyUpdateHandler?.Do(x => x.UpdateNeeded += TopologyUpdateHandler_UpdateNeeded);

            // Layout and fit run after the new items are added, so they act on the new item set.
            SetLayout();
            FitDiagramToDrawing();
            return Task.CompletedTask;
        }

        private void TopologyUpdateHandler_UpdateNeeded(object sender, EventArgs e)
        {
            UpdateTopologyOnUIThreadAsync();
        }

        private void InitializeDiagram(DiagramControl topologyDiagram)
        {
            // Only the control is stored here; event wiring and configuration wait until it has
            // loaded.
            _topologyDiagram = topologyDiagram;
            _topologyDiagram.HideContextMenu();
            _topologyDiagram.Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded is swapped for Unloaded so each load wires SizeChanged and the wheel handler
            // once; OnUnloaded reverses this and re-arms Loaded, so an unload and reload cycle
            // adds no duplicate handlers.
            _topologyDiagram.Loaded -= OnLoaded;
            _topologyDiagram.Unloaded += OnUnloaded;
            _topologyDiagram.SizeChanged += TopologyDiagramView_SizeChanged;
            ConfigureDiagram();
            SetLayout();
            FitDiagramToDrawing();
        }

        private void TopologyDiagramView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A refit is queued on every size change, so the whole drawing stays visible as the
            // view resizes.
            Execute.OnUIThreadAsync(FitDiagramToDrawing);
        }

        private void ConfigureDiagram()
        {
            _topologyDiagram.PreviewMouseWheel += PART_Diagram_OnMouseWheel;
            // Dragging with the pointer tool pans instead of selecting, and zoom is bounded to
            // 0.25 to 3.
            _topologyDiagram.PointerToolDragMode = PointerToolDragMode.Pan;
            _topologyDiagram.ScrollMode = DiagramScrollMode.Content;
            _topologyDiagram.MaxZoomFactor = 3;
            _topologyDiagram.MinZoomFactor = .25;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            _topologyDiagram.Unloaded -= OnUnloaded;
            _topologyDiagram.Loaded += OnLoaded;
            _topologyDiagram.SizeChanged -= TopologyDiagramView_SizeChanged;
            _topologyDiagram.PreviewMouseWheel -= PART_Diagram_OnMouseWheel;
        }

        private void SetLayout()
        {
            // Each layout kind applies its own layout: TipOverTree a tip-over tree, Tree a plain
            // tree, and MindMap or MindMapTree a mind-map tree. Other kinds fall back to a plain
            // tree.
            switch (LayoutKind)
            {
                case DiagramLayoutKind.TipOverTree:
                    _topologyDiagram?.ApplyTipOverTreeLayout();
                    break;
                case DiagramLayoutKind.Tree:
                    _topologyDiagram?.ApplyTreeLayout();
                    break;
                case DiagramLayoutKind.MindMap:
                case DiagramLayoutKind.MindMapTree:
                    _topologyDiagram?.ApplyMindMapTreeLayout();
                    break;
                default:
                    _topologyDiagram?.ApplyTreeLayout();
                    break;
            }
        }

        private void PART_Diagram_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Only a wheel turn with Ctrl alone held becomes a zoom request; any other modifier
            // set, including Ctrl plus Shift, leaves normal wheel handling in place.
            if (Keyboard.Modifiers != ModifierKeys.Control)
            {
                return;
            }

            // Marking the event handled stops the diagram from also scrolling; the raw wheel delta
            // is passed on, for example 120 for one notch away from the user, not a zoom factor as
            // in FitDiagramToDrawing.
            e.Handled = true;

            ZoomRequested?.Invoke(this, new ZoomRequestedEventArgs(e.Delta));
        }
    }
}
