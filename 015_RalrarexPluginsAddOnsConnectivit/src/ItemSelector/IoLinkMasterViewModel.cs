/*
 * Shows an IO-Link master as a selector tree item whose children are one view model per port. It
 * listens to the master's state changes and to name-service renames to keep its text, icon and
 * port children current, and Dispose detaches those handlers and disposes the children. A fresh
 * set of port children is built at construction and again each time the master goes from Offline
 * to Online.
 */
using System;
using System.Linq;
using System.Windows.Media;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.Names;
using Ralrarex.Visuals.UserControls.ViewModels;
using MoreLinq;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector
{
    public class IoLinkMasterViewModel : ItemSelectorIconStringViewModel, IComparable, IDisposable
    {
        private readonly ICoreServices _coreServices;

        public IIoLinkMaster Master { get; }

        /// <summary>
        /// The null-conditional on coreServices means evaluating the base arguments does not itself
        /// throw on null, so a null argument reaches the ArgumentNullException check below.
        /// </summary>
        public IoLinkMasterViewModel(IIoLinkMaster ioLinkMaster, ICoreServices coreServices)
            : base(ioLinkMaster, "Connecting", coreServices?.ResourceManager)
        {
            Master = ioLinkMaster ?? throw new ArgumentNullException(nameof(ioLinkMaster));
            _coreServices = coreServices ?? throw new ArgumentNullException(nameof(coreServices));

            Master.StateChanged += IoLinkMaster_StateChanged;
            _coreServices.NameService.RenameEvent += NameService_RenameEvent;

            SetDisplayText();
            SetToolTip();
            SetIcon();
            RefreshPorts();
            // Runs after SetIcon, so a new item always starts with the master icons, even when the
            // master is already in the Error state.
            SetDeviceDisplayIcons("Icon_Master", "Icon_MasterActive");
        }

        /// <summary>
        /// Orders masters by display text with ordinal comparison; any object that is not a master
        /// view model compares as equal (0).
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is IoLinkMasterViewModel other)
            {
                return string.Compare(Text, other.Text, StringComparison.Ordinal);
            }

            return 0;
        }

        public void Dispose()
        {
            Master.StateChanged -= IoLinkMaster_StateChanged;
            _coreServices.NameService.RenameEvent -= NameService_RenameEvent;

            foreach (var disposableChildren in Children.OfType<IDisposable>())
            {
                disposableChildren.Dispose();
            }
        }

        private void NameService_RenameEvent(object sender, RenameEventArgs e)
        {
            SetDisplayText();
        }

        private void IoLinkMaster_StateChanged(object sender, IoLinkMasterStateChangedEventArgs e)
        {
            SetIcon();
            // Only the Offline-to-Online transition rebuilds the ports; other transitions change
            // just the icon.
            if (e.OldState == IoLinkMasterState.Offline && e.NewState == IoLinkMasterState.Online)
            {
                RefreshPorts();
            }
        }

        private void RefreshPorts()
        {
            // Old port view models are disposed before clearing so their port and rename handlers
            // are detached.
            Children.ForEach(c =>
                {
                    if (c is IoLinkPortViewModel vm)
                    {
                        vm.Dispose();
                    }
                });

            Children.Clear();

            foreach (var port in Master.Ports)
            {
                var vm = new IoLinkPortViewModel(port, _coreServices);
                AddChild(vm);
            }
        }

        private void SetDisplayText()
        {
            Text = _coreServices.NameService.GetName(Master.Identity.UniqueId, Master.Identity.Name);
        }

        private void SetToolTip()
        {
            ToolTipText = ItemSelectorUtils.CreateTooltip(Master.Identity, Master.ConnectionParameters);
        }

        private void SetIcon()
        {
            // States other than Online and Error keep whatever icons were set last.
            if (Master.State == IoLinkMasterState.Online)
            {
                SetDeviceDisplayIcons("Icon_Master", "Icon_MasterActive");
            }
            else if (Master.State == IoLinkMasterState.Error)
            {
                SetDeviceDisplayIcons("Icon_Warning", "Icon_WarningActive");
            }
        }

        private void SetDeviceDisplayIcons(string imageSource, string imageSourceActive)
        {
            ImageSource = _coreServices.ResourceManager.GetResource<IIconSource>("ConnectivityPlugin", imageSource).GetImageSource();
            ImageSourceActive = _coreServices.ResourceManager.GetResource<IIconSource>("ConnectivityPlugin", imageSourceActive).GetImageSource();
        }
    }
}
