/*
 * Provides start and stop buttons for FFT trace logging in the left pane, shown only beside FFT
 * data documents. The buttons are created only under the same FFT service and M8F firmware check
 * as the FFT settings group, and both act through the device model's IDeviceFftService.
 * UpdateButtonStates leaves exactly one button usable, depending on whether a trace is running. It
 * runs after each current item change and is also handed to each button.
 */
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.LeftPane;

public class FftLoggingGroupViewModel : DeviceGroupBaseViewModel<R600VDeviceModelBase>
{
    /// <summary>
    /// Both stay null when initialization returns early; UpdateButtonStates checks for that before
    /// touching them.
    /// </summary>
    private DeviceGroupButtonViewModel _startButton;
    private DeviceGroupButtonViewModel _stopButton;

    public FftLoggingGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }

    public override string DisplayName => "FFT logging";

    /// <summary>
    /// Shares index 4 with the FFT settings group.
    /// </summary>
    public override int SortingIndex => 4;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
    {
        // We must show this group only for FFT Data Documents
        return doc is FftDataDocViewModelBase;
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        // Runs after the base handling on every item change, so the buttons match the trace state
        // the FFT service reports at that moment.
        UpdateButtonStates();
    }

    protected override void InitializeDeviceGroupComponents()
    {
        if (!DeviceModel.HasService<DeviceFftService>() ||
            DeviceModel.GetFirmwareVersion().FirmwareType != FirmwareType.M8F)
        {
            return; // not visible for other layouts
        }

        // UpdateButtonStates is passed as each button's third argument, next to the action the
        // button runs.
        _startButton = AddComponent(new DeviceGroupButtonViewModel("Start logging", StartTrace, UpdateButtonStates));
        _stopButton = AddComponent(new DeviceGroupButtonViewModel("Stop logging", StopTrace, UpdateButtonStates));
    }

    private Task StartTrace()
    {
        var deviceFftService = DeviceModel.GetService<IDeviceFftService>();

        // The service call is made synchronously, so the task handed back to the button is already
        // complete.
        deviceFftService.StartTrace();
        return Task.CompletedTask;
    }

    private Task StopTrace()
    {
        var deviceFftService = DeviceModel.GetService<IDeviceFftService>();

        deviceFftService.StopTrace();
        return Task.CompletedTask;
    }

    private void UpdateButtonStates()
    {
        // Nothing to update when initialization returned early and created no buttons.
        if (_startButton == null || _stopButton == null)
        {
            return;
        }

        // With no FFT service both buttons are locked.
        var deviceFftService = DeviceModel.GetService<IDeviceFftService>();
        if (deviceFftService == null)
        {
            _startButton.IsReadOnly = true;
            _stopButton.IsReadOnly = true;
            return;
        }

        // Example: while a trace runs, Start is read-only and Stop is enabled; once it stops, the
        // two swap.
        if (deviceFftService.TraceRunning)
        {
            _startButton.IsReadOnly = true;
            _stopButton.IsReadOnly = false;
        }
        else
        {
            _startButton.IsReadOnly = false;
            _stopButton.IsReadOnly = true;
        }
    }
}
