/*
 * Lists a device's currently active warnings and errors, numbered from 1, or sets a flag so the
 * view can show placeholder text when none are active. The list is built once in the constructor.
 * After StartRefreshTrigger it is rebuilt on every ValueChanged event of the state parameter,
 * until StopRefreshTrigger or Dispose detaches the handler.
 */
using Ralrarex.Common.Extensions;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Caliburn.Micro;
using System.Linq;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.DetailedDeviceStatus;

public class DetailedDeviceStatusViewModel : PropertyChangedBase, IDeviceDocComponent, IHaveStartAndStoppableRefreshTrigger
{
    private readonly IDetailedDeviceStateParameter _detailedDeviceStateParameter;
    private bool _showNoStatusAvailableText;

    public DetailedDeviceStatusViewModel(IDetailedDeviceStateParameter detailedDeviceStateParameter)
    {
        _detailedDeviceStateParameter = detailedDeviceStateParameter;
        UpdateDisplayedValues();
    }

    public string NoStatusAvailableText => "No active warnings or errors.";

    public bool ShowNoStatusAvailableText
    {
        get => _showNoStatusAvailableText;
        set => Set(ref _showNoStatusAvailableText, value);
    }

    public BindableCollection<DetailedDeviceStatusDescription> StatusDescriptionList { get; private set; } = new BindableCollection<DetailedDeviceStatusDescription>();

    public void Dispose()
    {
        StatusDescriptionList.Clear();
        StatusDescriptionList = null;

        _detailedDeviceStateParameter.ValueChanged -= DetailedDeviceStateParameter_ValueChanged;
    }

    public void StartRefreshTrigger()
    {
        UpdateDisplayedValues();
        // Refreshing before subscribing shows the current state at once instead of waiting for the
        // next change event.
        _detailedDeviceStateParameter.ValueChanged += DetailedDeviceStateParameter_ValueChanged;
    }

    public void StopRefreshTrigger()
    {
        _detailedDeviceStateParameter.ValueChanged -= DetailedDeviceStateParameter_ValueChanged;
    }

    private void UpdateDisplayedValues()
    {
        // ToList evaluates the sequence once, so the empty check, the numbering loop and AddRange
        // all see the same items.
        var warningsAndErrors = _detailedDeviceStateParameter.GetActiveWarningsAndErrors().ToList();

        ShowNoStatusAvailableText = !warningsAndErrors.Any();

        for (int i = 0; i < warningsAndErrors.Count; i++)
        {
            // Numbers are 1-based display positions written into the description objects
            // themselves; for example, three entries get 1, 2 and 3.
            warningsAndErrors[i].Number = (i + 1);
        }

        // Each refresh replaces the whole list instead of merging with the previous contents.
        StatusDescriptionList.Clear();
        StatusDescriptionList.AddRange(warningsAndErrors);
    }

    private void DetailedDeviceStateParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateDisplayedValues();
    }
}
