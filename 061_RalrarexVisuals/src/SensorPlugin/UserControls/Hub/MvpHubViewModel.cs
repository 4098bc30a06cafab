/*
 * Builds the view models for an eight-port hub device from one device model. Each port gets a
 * HubPortViewModel that reads its pin 4 input signal, plus its pin 2 input signal when usePin2 is
 * set. Each output signal gets a labelled toggle switch. The pin 4 switches (Channel0 to Channel7)
 * are always created. The pin 2 switches (Channel10 to Channel17) are created only when usePin2 is
 * true and stay null otherwise, so bound views must handle null. Change notification goes through
 * Caliburn.Micro's Set, and Dispose releases only the eight port view models.
 */
using System;
using System.Reactive.Disposables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub;
using Input = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input;
using Output = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Output;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.UserControls.Hub;

public class MvpHubViewModel : PropertyChangedBase, IDeviceDocComponent, IDisposable
{
    /// <summary>
    /// deviceModel is used only inside the constructor and is not kept. usePin2 decides whether any
    /// pin 2 input or output signal is requested at all, and isReadOnly is only the starting value
    /// of IsReadOnly.
    /// </summary>
    public MvpHubViewModel(string productName, IDeviceModel deviceModel, bool usePin2, bool isReadOnly)
    {
        ProductName = productName;
        IsReadOnly = isReadOnly;

        // When usePin2 is false, the pin 2 argument is null and its signal is never looked up. For
        // example, with usePin2 false, Port3 receives only IInputPort3P4Signal and null for pin 2.
        Port0 = new HubPortViewModel(
            stateSignalPin2: usePin2 ? deviceModel.GetSignal<Input.IInputPort0P2Signal>() : null,
            stateSignalPin4: deviceModel.GetSignal<Input.IInputPort0P4Signal>());

        Port1 = new HubPortViewModel(
            stateSignalPin2: usePin2 ? deviceModel.GetSignal<Input.IInputPort1P2Signal>() : null,
            stateSignalPin4: deviceModel.GetSignal<Input.IInputPort1P4Signal>());

        Port2 = new HubPortViewModel(
            stateSignalPin2: usePin2 ? deviceModel.GetSignal<Input.IInputPort2P2Signal>() : null,
            stateSignalPin4: deviceModel.GetSignal<Input.IInputPort2P4Signal>());

        Port3 = new HubPortViewModel(
            stateSignalPin2: usePin2 ? deviceModel.GetSignal<Input.IInputPort3P2Signal>() : null,
            stateSignalPin4: deviceModel.GetSignal<Input.IInputPort3P4Signal>());

        Port4 = new HubPortViewModel(
            stateSignalPin2: usePin2 ? deviceModel.GetSignal<Input.IInputPort4P2Signal>() : null,
            stateSignalPin4: deviceModel.GetSignal<Input.IInputPort4P4Signal>());

        Port5 = new HubPortViewModel(
            stateSignalPin2: usePin2 ? deviceModel.GetSignal<Input.IInputPort5P2Signal>() : null,
            stateSignalPin4: deviceModel.GetSignal<Input.IInputPort5P4Signal>());

        Port6 = new HubPortViewModel(
            stateSignalPin2: usePin2 ? deviceModel.GetSignal<Input.IInputPort6P2Signal>() : null,
            stateSignalPin4: deviceModel.GetSignal<Input.IInputPort6P4Signal>());

        Port7 = new HubPortViewModel(
            stateSignalPin2: usePin2 ? deviceModel.GetSignal<Input.IInputPort7P2Signal>() : null,
            stateSignalPin4: deviceModel.GetSignal<Input.IInputPort7P4Signal>());


        // Port n's pin 4 output maps to ChannelnSwitchVm. For example, Channel5SwitchVm wraps
        // IOutputPort5P4Signal. The second argument is false for every switch built here.
        Channel0SwitchVm = new DeviceGroupTextAndToggleSwitchViewModel(deviceModel.GetSignal<Output.IOutputPort0P4Signal>(), false);
        Channel1SwitchVm = new DeviceGroupTextAndToggleSwitchViewModel(deviceModel.GetSignal<Output.IOutputPort1P4Signal>(), false);
        Channel2SwitchVm = new DeviceGroupTextAndToggleSwitchViewModel(deviceModel.GetSignal<Output.IOutputPort2P4Signal>(), false);
        Channel3SwitchVm = new DeviceGroupTextAndToggleSwitchViewModel(deviceModel.GetSignal<Output.IOutputPort3P4Signal>(), false);
        Channel4SwitchVm = new DeviceGroupTextAndToggleSwitchViewModel(deviceModel.GetSignal<Output.IOutputPort4P4Signal>(), false);
        Channel5SwitchVm = new DeviceGroupTextAndToggleSwitchViewModel(deviceModel.GetSignal<Output.IOutputPort5P4Signal>(), false);
        Channel6SwitchVm = new DeviceGroupTextAndToggleSwitchViewModel(deviceModel.GetSignal<Output.IOutputPort6P4Signal>(), false);
        Channel7SwitchVm = new DeviceGroupTextAndToggleSwitchViewModel(deviceModel.GetSignal<Output.IOutputPort7P4Signal>(), false);
        // Each label follows "Pin 4 (CH0n)", where n is the port index, so port 5 reads "Pin 4
        // (CH05)".
        Channel0SwitchVm.DescriptionText = "Pin 4 (CH00)";
        Channel1SwitchVm.DescriptionText = "Pin 4 (CH01)";
        Channel2SwitchVm.DescriptionText = "Pin 4 (CH02)";
        Channel3SwitchVm.DescriptionText = "Pin 4 (CH03)";
        Channel4SwitchVm.DescriptionText = "Pin 4 (CH04)";
        Channel5SwitchVm.DescriptionText = "Pin 4 (CH05)";
        Channel6SwitchVm.DescriptionText = "Pin 4 (CH06)";
        Channel7SwitchVm.DescriptionText = "Pin 4 (CH07)";

        // Pin 2 channels are numbered 10 plus the port index. Port 3's pin 2 output becomes
        // Channel13SwitchVm, labelled "Pin 2 (CH13)". When usePin2 is false, these eight
        // properties keep their default null.
        if (usePin2)
        {
            Channel10SwitchVm = new DeviceGroupTextAndToggleSwitchViewModel(deviceModel.GetSignal<Output.IOutputPort0P2Signal>(), false);
            Channel11SwitchVm = new DeviceGroupTextAndToggleSwitchViewModel(deviceModel.GetSignal<Output.IOutputPort1P2Signal>(), false);
            Channel12SwitchVm = new DeviceGroupTextAndToggleSwitchViewModel(deviceModel.GetSignal<Output.IOutputPort2P2Signal>(), false);
            Channel13SwitchVm = new DeviceGroupTextAndToggleSwitchViewModel(deviceModel.GetSignal<Output.IOutputPort3P2Signal>(), false);
            Channel14SwitchVm = new DeviceGroupTextAndToggleSwitchViewModel(deviceModel.GetSignal<Output.IOutputPort4P2Signal>(), false);
            Channel15SwitchVm = new DeviceGroupTextAndToggleSwitchViewModel(deviceModel.GetSignal<Output.IOutputPort5P2Signal>(), false);
            Channel16SwitchVm = new DeviceGroupTextAndToggleSwitchViewModel(deviceModel.GetSignal<Output.IOutputPort6P2Signal>(), false);
            Channel17SwitchVm = new DeviceGroupTextAndToggleSwitchViewModel(deviceModel.GetSignal<Output.IOutputPort7P2Signal>(), false);
            Channel10SwitchVm.DescriptionText = "Pin 2 (CH10)";
            Channel11SwitchVm.DescriptionText = "Pin 2 (CH11)";
            Channel12SwitchVm.DescriptionText = "Pin 2 (CH12)";
            Channel13SwitchVm.DescriptionText = "Pin 2 (CH13)";
            Channel14SwitchVm.DescriptionText = "Pin 2 (CH14)";
            Channel15SwitchVm.DescriptionText = "Pin 2 (CH15)";
            Channel16SwitchVm.DescriptionText = "Pin 2 (CH16)";
            Channel17SwitchVm.DescriptionText = "Pin 2 (CH17)";
        }
    }

    /// <summary>
    /// The ports are get-only: each is assigned once in the constructor and never replaced, so they
    /// raise no change notification.
    /// </summary>
    public HubPortViewModel Port0 { get; }
    public HubPortViewModel Port1 { get; }
    public HubPortViewModel Port2 { get; }
    public HubPortViewModel Port3 { get; }
    public HubPortViewModel Port4 { get; }
    public HubPortViewModel Port5 { get; }
    public HubPortViewModel Port6 { get; }
    public HubPortViewModel Port7 { get; }

    /// <summary>
    /// Switch properties are settable and notify, so a caller can swap a switch view model after
    /// construction and bound views follow. Set raises PropertyChanged only when the new value
    /// differs from the stored one.
    /// </summary>
    public DeviceGroupTextAndToggleSwitchViewModel Channel0SwitchVm
    {
        get => _channel0SwitchVm;
        set => Set(ref _channel0SwitchVm, value);
    }
    public DeviceGroupTextAndToggleSwitchViewModel Channel1SwitchVm
    {
        get => _channel1SwitchVm;
        set => Set(ref _channel1SwitchVm, value);
    }
    public DeviceGroupTextAndToggleSwitchViewModel Channel2SwitchVm
    {
        get => _channel2SwitchVm;
        set => Set(ref _channel2SwitchVm, value);
    }
    public DeviceGroupTextAndToggleSwitchViewModel Channel3SwitchVm
    {
        get => _channel3SwitchVm;
        set => Set(ref _channel3SwitchVm, value);
    }
    public DeviceGroupTextAndToggleSwitchViewModel Channel4SwitchVm
    {
        get => _channel4SwitchVm;
        set => Set(ref _channel4SwitchVm, value);
    }
    public DeviceGroupTextAndToggleSwitchViewModel Channel5SwitchVm
    {
        get => _channel5SwitchVm;
        set => Set(ref _channel5SwitchVm, value);
    }
    public DeviceGroupTextAndToggleSwitchViewModel Channel6SwitchVm
    {
        get => _channel6SwitchVm;
        set => Set(ref _channel6SwitchVm, value);
    }
    public DeviceGroupTextAndToggleSwitchViewModel Channel7SwitchVm
    {
        get => _channel7SwitchVm;
        set => Set(ref _channel7SwitchVm, value);
    }
    /// <summary>
    /// Channel10 to Channel17 are null unless usePin2 was true. A caller can still assign them
    /// later through these setters.
    /// </summary>
    public DeviceGroupTextAndToggleSwitchViewModel Channel10SwitchVm
    {
        get => _channel10SwitchVm;
        set => Set(ref _channel10SwitchVm, value);
    }
    public DeviceGroupTextAndToggleSwitchViewModel Channel11SwitchVm
    {
        get => _channel11SwitchVm;
        set => Set(ref _channel11SwitchVm, value);
    }
    public DeviceGroupTextAndToggleSwitchViewModel Channel12SwitchVm
    {
        get => _channel12SwitchVm;
        set => Set(ref _channel12SwitchVm, value);
    }
    public DeviceGroupTextAndToggleSwitchViewModel Channel13SwitchVm
    {
        get => _channel13SwitchVm;
        set => Set(ref _channel13SwitchVm, value);
    }

    /// <summary>
    /// ProductName is fixed at construction and stored exactly as passed.
    /// </summary>
    public string ProductName { get; }
    /// <summary>
    /// IsReadOnly starts from the constructor argument and can be changed later. Bound views learn
    /// of changes through PropertyChanged.
    /// </summary>
    public bool IsReadOnly
    {
        get => _isReadOnly;
        set => Set(ref _isReadOnly, value);
    }

    public DeviceGroupTextAndToggleSwitchViewModel Channel14SwitchVm
    {
        get => _channel14SwitchVm;
        set => Set(ref _channel14SwitchVm, value);
    }
    public DeviceGroupTextAndToggleSwitchViewModel Channel15SwitchVm
    {
        get => _channel15SwitchVm;
        set => Set(ref _channel15SwitchVm, value);
    }
    public DeviceGroupTextAndToggleSwitchViewModel Channel16SwitchVm
    {
        get => _channel16SwitchVm;
        set => Set(ref _channel16SwitchVm, value);
    }
    public DeviceGroupTextAndToggleSwitchViewModel Channel17SwitchVm
    {
        get => _channel17SwitchVm;
        set => Set(ref _channel17SwitchVm, value);
    }
    /// <summary>
    /// These are the backing fields for the notifying properties. The pin 2 fields keep null unless
    /// usePin2 was true or a setter was called.
    /// </summary>
    private DeviceGroupTextAndToggleSwitchViewModel _channel0SwitchVm;
    private DeviceGroupTextAndToggleSwitchViewModel _channel10SwitchVm;
    private DeviceGroupTextAndToggleSwitchViewModel _channel11SwitchVm;
    private DeviceGroupTextAndToggleSwitchViewModel _channel12SwitchVm;
    private DeviceGroupTextAndToggleSwitchViewModel _channel13SwitchVm;
    private DeviceGroupTextAndToggleSwitchViewModel _channel14SwitchVm;
    private DeviceGroupTextAndToggleSwitchViewModel _channel15SwitchVm;
    private DeviceGroupTextAndToggleSwitchViewModel _channel16SwitchVm;
    private DeviceGroupTextAndToggleSwitchViewModel _channel17SwitchVm;
    private DeviceGroupTextAndToggleSwitchViewModel _channel1SwitchVm;
    private DeviceGroupTextAndToggleSwitchViewModel _channel2SwitchVm;
    private DeviceGroupTextAndToggleSwitchViewModel _channel3SwitchVm;
    private DeviceGroupTextAndToggleSwitchViewModel _channel4SwitchVm;
    private DeviceGroupTextAndToggleSwitchViewModel _channel5SwitchVm;
    private DeviceGroupTextAndToggleSwitchViewModel _channel6SwitchVm;
    private DeviceGroupTextAndToggleSwitchViewModel _channel7SwitchVm;
    private bool _isReadOnly;

    /// <summary>
    /// Disposes the eight ports in order 0 to 7. The switch view models are not disposed here.
    /// </summary>
    public void Dispose()
    {
        Port0.Dispose();
        Port1.Dispose();
        Port2.Dispose();
        Port3.Dispose();
        Port4.Dispose();
        Port5.Dispose();
        Port6.Dispose();
        Port7.Dispose();
    }
}
