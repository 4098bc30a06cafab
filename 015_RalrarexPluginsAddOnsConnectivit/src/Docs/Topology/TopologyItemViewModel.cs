using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Media;
using Ralrarex.Common.Devices;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology
{
    /// <summary>
    /// Represents the base view model for items in topology.
    /// </summary>
    public abstract class TopologyItemViewModel : PropertyChangedBase, IDisposable
    {
        private readonly Func<Task> _selectItem;
        private SolidColorBrush _activeBackgroundBrush;
        private string _additionalConnectionInfo;
        private ImageSource _imageSource;
        private SolidColorBrush _inActiveBackgroundBrush;
        private bool _isActive;
        private string _name;
        private EditBoxViewModel _nameVm;

        private SolidColorBrush _stateBrush;

        /// <summary>
        /// Child topology items.
        /// </summary>
        public IList<TopologyItemViewModel> Children { get; } = new List<TopologyItemViewModel>();

        /// <summary>
        /// Creates instance of the <see cref="TopologyItemViewModel"/>.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="selectItem"></param>
        protected TopologyItemViewModel(IDevice device, Func<Task> selectItem)
        {
            Device = device;
            _selectItem = selectItem;
        }

        /// <summary>
        /// Device related with this topology items.
        /// </summary>
        public IDevice Device { get; }

        /// <summary>
        /// Gets or sets the toplogy item identifier. 
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Returns parent item identifier.
        /// </summary>
        public int ParentId => Parent?.Id ?? 0;

        /// <summary>
        /// Gets or sets the connection type tooltip text.
        /// </summary>
        public string ConnectionTypeToolTip { get; set; }

        /// <summary>
        /// Gets or sets the connection type symbol.
        /// </summary>
        public ImageSource ConnectionTypeSymbol { get; protected set; }

        /// <summary>
        /// Gets or sets the port number.
        /// </summary>
        public string PortNumber { get; protected set; }

        /// <summary>
        /// Gets or sets the port description.
        /// </summary>
        public virtual string PortDescription => "Port";

        /// <summary>
        /// Gets a boolean value indicating whether to show the Info column.
        /// </summary>
        public bool ShowInfoColumn =>
            this is IoLinkSensorViewModel ||
            this is PortViewModel ||
            this is MasterViewModel ||
            this is CanInterfaceViewModel ||
            this is CanChannelViewModel ||
            this is CanOpenDeviceViewModel ||
            this is FlexMasterViewModel ||
            this is J1939DeviceViewModel;

        /// <summary>
        /// Gets a boolean value indicating whether to show the side by side images.
        /// </summary>
        public virtual bool ShowImageOnRightSide => false;

        /// <summary>
        /// Gets a boolean value indicating whether to show the image on left side of name or not.
        /// </summary>
        public virtual bool ShowImageOnLeftSide => true;

        /// <summary>
        /// Gets a boolean value indicating whether to show the image or not.
        /// </summary>
        public virtual bool ShowImage => ShowImageOnRightSide || ShowImageOnLeftSide;

        /// <summary>
        /// Gets a boolean value indicating whether current topology node contain EditBoxViewModel.
        /// </summary>
        public virtual bool HasNameEditVm => NameVm != null;

        /// <summary>
        /// Gets or sets device name editor.
        /// </summary>
        public EditBoxViewModel NameVm
        {
            // Setting this also raises a change for HasNameEditVm, because that value depends on
            // it.
            get => _nameVm;
            protected set
            {
                // Raises HasNameEditVm only when the editor really changes.
                if (Set(ref _nameVm, value))
                {
                    NotifyOfPropertyChange(nameof(HasNameEditVm));
                }
            }
        }

        /// <summary>
        /// Gets or sets the background brush.
        /// </summary>
        public SolidColorBrush BackgroundBrush => _isActive ? ActiveBackgroundBrush : InActiveBackgroundBrush;

        /// <summary>
        /// Gets or sets parent <see cref="TopologyItemViewModel"/>.
        /// </summary>
        public TopologyItemViewModel Parent { get; set; }

        /// <summary>
        /// Gets or sets the image source.
        /// </summary>
        public ImageSource ImageSource
        {
            get => _imageSource;
            set => Set(ref _imageSource, value);
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether item is active/selected.
        /// </summary>
        public bool IsActive
        {
            get => _isActive;
            set
            {
                // BackgroundBrush depends on IsActive, so it is raised together with it.
                if (Set(ref _isActive, value))
                {
                    NotifyOfPropertyChange(nameof(BackgroundBrush));
                }
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get => _name;
            set => Set(ref _name, value);
        }

        /// <summary>
        /// Gets or sets the state brush.
        /// </summary>
        public SolidColorBrush StateBrush
        {
            get => _stateBrush;
            protected set => Set(ref _stateBrush, value);
        }

        /// <summary>
        /// The background brush while used to indicate active stated of item.
        /// </summary>
        public SolidColorBrush ActiveBackgroundBrush
        {
            // The getter is private: the public way to read this brush is BackgroundBrush, which
            // picks between the active and inactive brushes.
            private get => _activeBackgroundBrush;
            set
            {
                // Null is ignored, so once a brush is set it can only be replaced, never cleared.
                if (_activeBackgroundBrush == value || value == null)
                {
                    return;
                }

                _activeBackgroundBrush = value;
                NotifyOfPropertyChange(nameof(BackgroundBrush));
            }
        }

        /// <summary>
        /// The background brush while used to indicate active stated of item.
        /// </summary>
        public SolidColorBrush InActiveBackgroundBrush
        {
            private get => _inActiveBackgroundBrush;
            set
            {
                if (_inActiveBackgroundBrush == value || value == null)
                {
                    return;
                }

                _inActiveBackgroundBrush = value;
                NotifyOfPropertyChange(nameof(BackgroundBrush));
            }
        }

        /// <summary>
        /// Gets or sets the additional connection information.
        /// </summary>
        public string AdditionalConnectionInfo
        {
            get => _additionalConnectionInfo;
            set => Set(ref _additionalConnectionInfo, value);
        }

        /// <summary>
        /// Dispose the instance and release all used resources.
        /// </summary>
        public virtual void Dispose()
        {
            // Dispose clears NameVm through its setter, which raises a change for HasNameEditVm.
            NameVm?.Dispose();
            NameVm = null;
        }

        /// <summary>
        /// Handles click event.
        /// </summary>
        public async Task MouseClick()
        {
            // Clicking does nothing when no select callback was given.
            if (_selectItem != null)
            {
                await _selectItem();
            }
        }
    }
}
