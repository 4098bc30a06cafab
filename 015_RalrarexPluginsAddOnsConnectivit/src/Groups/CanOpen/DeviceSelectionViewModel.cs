/*
 * Dialog model for picking which discovered CANopen devices to connect. Each device is wrapped in
 * a row view model whose IsSelected changes are observed. On every change the Connect button is
 * enabled only while something is selected, SelectedCount is refreshed and AllSelected is
 * recomputed. Setting AllSelected pushes the value to every row, and Dispose detaches the row
 * handlers.
 */
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;
using MoreLinq;
using System.Collections.ObjectModel;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;

public class DeviceSelectionViewModel : Screen, IHaveOwnDialogButtons, IDisposable
{
    private readonly DialogButtonDefinition _connectButton;
    private readonly ObservableCollection<DiscoveredDeviceViewModel> _devices;
    private bool _allSelected;
    private int _selectedCount;

    public DeviceSelectionViewModel(List<DiscoveredCanOpenDevice> devices)
    {
        _devices = new ObservableCollection<DiscoveredDeviceViewModel>(devices.Select(x =>
            new DiscoveredDeviceViewModel(x)));
        Devices.ForEach(x => x.PropertyChanged += DeviceViewModelOnPropertyChanged);

        // Connect starts disabled because the rows start unselected.
        _connectButton = new DialogButtonDefinition("Connect", null, true, null, false) { IsEnabled = false };
        DialogButtonDefinitions = new List<DialogButtonDefinition>
        {
            _connectButton,
            new DialogButtonDefinition("Cancel", null, false, null, false)
        };
    }

    /// <summary>
    /// Each access builds a new read-only wrapper over the same backing collection.
    /// </summary>
    public ReadOnlyObservableCollection<DiscoveredDeviceViewModel> Devices =>
        new(_devices);

    /// <summary>
    /// Recomputed on every access as an array snapshot of the selected rows.
    /// </summary>
    public ICollection<DiscoveredCanOpenDevice> SelectedDevices =>
        Devices.Where(x => x.IsSelected).Select(x => x.Device).ToArray();

    public List<DialogButtonDefinition> DialogButtonDefinitions { get; }

    public int SelectedCount
    {
        get => _selectedCount;
        set => Set(ref _selectedCount, value);
    }

    public bool AllSelected
    {
        get => _allSelected;
        set
        {
            // Set returns false when the value is unchanged, and then no row is touched.
            if (!Set(ref _allSelected, value))
                return;
            // Each row change fires DeviceViewModelOnPropertyChanged, which recomputes the count
            // and the button state.
            Devices.ForEach(x => x.IsSelected = value);
        }
    }

    public void Dispose()
    {
        Devices.ForEach(x => x.PropertyChanged -= DeviceViewModelOnPropertyChanged);
    }

    private void DeviceViewModelOnPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (sender is not DiscoveredDeviceViewModel || e.PropertyName != nameof(DiscoveredDeviceViewModel.IsSelected))
            return;
        _connectButton.IsEnabled = SelectedDevices.Any();
        SelectedCount = SelectedDevices.Count;
        // The field is written directly, not through the setter. Going through the setter would
        // push the recomputed value back to every row, so clearing one row while all were selected
        // would clear them all.
        _allSelected = Devices.All(x => x.IsSelected);
        NotifyOfPropertyChange(nameof(AllSelected));
    }
}
