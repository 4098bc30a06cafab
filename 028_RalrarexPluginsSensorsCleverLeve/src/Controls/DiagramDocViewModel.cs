/*
 * Drives a diagram view of a level sensor's two switching outputs, its measured level and its
 * device status. The constructor freezes the shared brushes and then runs Initialize. Initialize
 * builds child view models for trigger type, polarity, output mode and sensor status, subscribes
 * to the parameter set's signals, and syncs switch 2 visibility. Each switching signal passes its
 * raw state, the output polarity and the output-settings flag to
 * SignalCalculator.CalculateSignals. The results fill bound text and colour properties at three
 * stages: raw, after logic and after function. Dispose releases the child view models and removes
 * the subscriptions.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.BusinessLogic;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Controls;

/// <summary>
/// Bound view model for one device document. It owns every child view model it creates, and it
/// keeps event subscriptions on the parameter set until Dispose runs.
/// </summary>
public class DiagramDocViewModel : Screen, IDeviceDocComponent, IDisposable
{
  // Colors
  public static readonly Brush DefaultBrush = Brushes.Black;
  /// <summary>
  /// The only brush built here rather than taken from the stock brushes. The constructor freezes it
  /// together with the other two.
  /// </summary>
  public static readonly Brush LowBrush = new SolidColorBrush(Color.FromRgb(0, 98, 174));
  public static readonly Brush HighBrush = Brushes.Red;

  /// <summary>
  /// Placeholder shown in every output field until the first signal arrives. SensorStatusViewModel
  /// also uses it for its status text.
  /// </summary>
  public const string DefaultOutput = "?";

  // Output Mode Switch 1/2
  private const string OutputMode1Name = "Output\nMode 1";
  /// <summary>
  /// The embedded newline splits the label over two lines in the view.
  /// </summary>
  private const string OutputMode2Name = "Output\nMode 2";

  /// <summary>
  /// Created only when the device model is CleverLevelIolDeviceModel1011. For other models it stays
  /// null, so the analog current calculation in MeasurementSignaled is skipped through the
  /// null-conditional call.
  /// </summary>
  private BusinessLogic.SignalCalculator? SignalCalculator { get; set; }

  /// <summary>
  /// Source for the trigger parameters, the sensor status parameters and the switch 2 output
  /// settings read in UpdateAnalogOutputVisibility.
  /// </summary>
  private readonly Common.SensorPlugin.DeviceLayer.DeviceModel.DeviceModelBase _deviceModel;
  private readonly DiagramDocParameterSet _parameterSet;

  #region Private Fields
  /// <summary>
  /// Null until the first measurement arrives, or "N/A" for devices other than the 1011 model.
  /// </summary>
  private string? _measuredValue;

  private DeviceGroupRadioBoxViewModel? _polarity1Vm;
  private DeviceGroupRadioBoxViewModel? _polarity2Vm;

  private SensorStatusViewModel? _sensorStatusVm;

  private SwitchOutputModeViewModel? _switch1OutputModeVm;
  private TriggerTypeViewModel? _switch1TriggerTypeVm;

  private SwitchOutputModeViewModel? _switch2OutputModeVm;
  private TriggerTypeViewModel? _switch2TriggerTypeVm;
  /// <summary>
  /// Starts at the enum's default value, Visible. It is overwritten by UpdateAnalogOutputVisibility
  /// at the end of Initialize.
  /// </summary>
  private Visibility _switch2Visibility;
  private Visibility _analogLabelVisibility = Visibility.Collapsed;

  /// <summary>
  /// Each switch has three stages of text and colour: raw output, after logic and after function.
  /// All six fields start at the placeholder and black until a switching signal arrives.
  /// </summary>
  private string? _switch1Output = DefaultOutput;
  private string? _switch1OutputAfterFunction = DefaultOutput;
  private string? _switch1OutputAfterLogic = DefaultOutput;
  private Brush? _switch1OutputColor = DefaultBrush;
  private Brush? _switch1OutputColorAfterFunction = DefaultBrush;
  private Brush? _switch1OutputColorAfterLogic = DefaultBrush;

  private string? _switch2Output = DefaultOutput;
  private string? _switch2OutputAfterFunction = DefaultOutput;
  private string? _switch2OutputAfterLogic = DefaultOutput;
  private Brush? _switch2OutputColor = DefaultBrush;
  private Brush? _switch2OutputColorAfterFunction = DefaultBrush;
  private Brush? _switch2OutputColorAfterLogic = DefaultBrush;
  #endregion

  /// <summary>
  /// The caller must call Dispose, because Initialize subscribes this instance to the parameter
  /// set's events.
  /// </summary>
  public DiagramDocViewModel(Common.SensorPlugin.DeviceLayer.DeviceModel.DeviceModelBase deviceModel, DiagramDocParameterSet parameterSet)
  {
    _deviceModel = deviceModel;
    _parameterSet = parameterSet;

    //Make sure to freeze Brush resources (else attempt to set property from non-dispatcher thread)
    DefaultBrush.Freeze();
    LowBrush.Freeze();
    HighBrush.Freeze();

    // Runs last because it reads both assigned fields and immediately subscribes handlers that use
    // them.
    Initialize();
  }

  #region Properties ##########################################################

  /// <summary>
  /// Every property below uses Caliburn's Set, which stores the value and raises PropertyChanged
  /// only when the value differs.
  /// </summary>
  public TriggerTypeViewModel? Switch1TriggerTypeVm
  {
    get => _switch1TriggerTypeVm;
    set => Set(ref _switch1TriggerTypeVm, value);
  }

  public TriggerTypeViewModel? Switch2TriggerTypeVm
  {
    get => _switch2TriggerTypeVm;
    set => Set(ref _switch2TriggerTypeVm, value);
  }

  public DeviceGroupRadioBoxViewModel? Polarity1Vm
  {
    get => _polarity1Vm;
    set => Set(ref _polarity1Vm, value);
  }

  public DeviceGroupRadioBoxViewModel? Polarity2Vm
  {
    get => _polarity2Vm;
    set => Set(ref _polarity2Vm, value);
  }

  public SwitchOutputModeViewModel? Switch1OutputModeVm
  {
    get => _switch1OutputModeVm;
    set => Set(ref _switch1OutputModeVm, value);
  }

  public SwitchOutputModeViewModel? Switch2OutputModeVm
  {
    get => _switch2OutputModeVm;
    set => Set(ref _switch2OutputModeVm, value);
  }

  public SensorStatusViewModel? SensorStatusVm
  {
    get => _sensorStatusVm;
    set => Set(ref _sensorStatusVm, value);
  }

  public string? MeasuredValue
  {
    get => _measuredValue;
    set => Set(ref _measuredValue, value);
  }

  public string? Switch1Output
  {
    get => _switch1Output;
    set => Set(ref _switch1Output, value);
  }

  public string? Switch2Output
  {
    get => _switch2Output;
    set => Set(ref _switch2Output, value);
  }

  public Brush? Switch1OutputColor
  {
    get => _switch1OutputColor;
    set => Set(ref _switch1OutputColor, value);
  }

  public Brush? Switch2OutputColor
  {
    get => _switch2OutputColor;
    set => Set(ref _switch2OutputColor, value);
  }

  public string? Switch1OutputAfterLogic
  {
    get => _switch1OutputAfterLogic;
    set => Set(ref _switch1OutputAfterLogic, value);
  }

  public string? Switch2OutputAfterLogic
  {
    get => _switch2OutputAfterLogic;
    set => Set(ref _switch2OutputAfterLogic, value);
  }

  public string? Switch1OutputAfterFunction
  {
    get => _switch1OutputAfterFunction;
    set => Set(ref _switch1OutputAfterFunction, value);
  }

  public string? Switch2OutputAfterFunction
  {
    get => _switch2OutputAfterFunction;
    set => Set(ref _switch2OutputAfterFunction, value);
  }

  public Brush? Switch1OutputColorAfterLogic
  {
    get => _switch1OutputColorAfterLogic;
    set => Set(ref _switch1OutputColorAfterLogic, value);
  }

  public Brush? Switch2OutputColorAfterLogic
  {
    get => _switch2OutputColorAfterLogic;
    set => Set(ref _switch2OutputColorAfterLogic, value);
  }

  public Brush? Switch1OutputColorAfterFunction
  {
    get => _switch1OutputColorAfterFunction;
    set => Set(ref _switch1OutputColorAfterFunction, value);
  }

  public Brush? Switch2OutputColorAfterFunction
  {
    get => _switch2OutputColorAfterFunction;
    set => Set(ref _switch2OutputColorAfterFunction, value);
  }

  public Visibility AnalogLabelVisibility
  {
    get => _analogLabelVisibility;
    set => Set(ref _analogLabelVisibility, value);
  }

  public Visibility Switch2Visibility
  {
    get => _switch2Visibility;
    set => Set(ref _switch2Visibility, value);
  }
  #endregion

  /// <summary>
  /// Disposes each child view model first, then removes this instance's handlers. The null check
  /// mirrors the guard in DisconnectEvents.
  /// </summary>
  public void Dispose()
  {
    if (_deviceModel != null)
    {
      Switch1TriggerTypeVm?.Dispose();
      Switch2TriggerTypeVm?.Dispose();
      Polarity1Vm?.Dispose();
      Polarity2Vm?.Dispose();
      Switch1OutputModeVm?.Dispose();
      Switch2OutputModeVm?.Dispose();
      SensorStatusVm?.Dispose();

      DisconnectEvents();
    }
  }

  #region Event handlers ######################################################
  /// <summary>
  /// Switch 2 shows either its switching diagram or the analog label, never both. The choice
  /// follows whether the Analog4To20mA state is active on the device model's
  /// Switch2OutputSettingsParameter. The null-forgiving access requires Initialize to have created
  /// Switch2TriggerTypeVm first.
  /// </summary>
  public void UpdateAnalogOutputVisibility()
  {
    bool analogActive = _deviceModel.GetParameter<Switch2OutputSettingsParameter>().IsStateActive(SwitchOutputSettingsParameterBase.States.Analog4To20mA);
    Switch2Visibility = analogActive ? Visibility.Collapsed : Visibility.Visible;
    AnalogLabelVisibility = analogActive ? Visibility.Visible : Visibility.Collapsed;

    // The child view model keeps its own copies of both visibilities, so they are pushed
    // explicitly rather than bound.
    Switch2TriggerTypeVm!.SwitchVisibility = Switch2Visibility;
    Switch2TriggerTypeVm!.AnalogLabelVisibility = AnalogLabelVisibility;
  }

  /// <summary>
  /// Both switching signals are always subscribed. The measurement signal and the switch 2 settings
  /// parameter are subscribed only when present. Initialize calls this once; the sensor status
  /// child's subscriptions are made from here too.
  /// </summary>
  public void ConnectEvents()
  {
    _parameterSet.Switching1Signal.Signaled += Switch1Signaled;
    _parameterSet.Switching2Signal.Signaled += Switch2Signaled;

    if (_parameterSet.MeasurementSignal != null)
    {
      _parameterSet.MeasurementSignal.Signaled += MeasurementSignaled;
    }

    if (_parameterSet.Switch2OutputSettingsParameter != null)
    {
      _parameterSet.Switch2OutputSettingsParameter.ValueChanged += Switch2OutputSettingsParameter_ValueChanged;
    }

    SensorStatusVm?.ConnectEvents();
  }

  /// <summary>
  /// Mirrors ConnectEvents with the same null checks, so only handlers that ConnectEvents could
  /// have added are removed.
  /// </summary>
  public void DisconnectEvents()
  {
    if (_deviceModel == null)
    {
      return;
    }

    _parameterSet.Switching1Signal.Signaled -= Switch1Signaled;
    _parameterSet.Switching2Signal.Signaled -= Switch2Signaled;

    if (_parameterSet.MeasurementSignal != null)
    {
      _parameterSet.MeasurementSignal.Signaled -= MeasurementSignaled;
    }

    if (_parameterSet.Switch2OutputSettingsParameter != null)
    {
      _parameterSet.Switch2OutputSettingsParameter.ValueChanged -= Switch2OutputSettingsParameter_ValueChanged;
    }

    SensorStatusVm?.DisconnectEvents();
  }
  #endregion Event handlers ###################################################

  #region Private Methods #####################################################

  /// <summary>
  /// Builds window trigger parameters for both switches on every device model. Adaptive trigger
  /// parameters and the calculator instance are added only for the 1011 model.
  /// </summary>
  private void Initialize()
  {
    AdaptiveTriggerParameters? trigger1Parameters = null;
    AdaptiveTriggerParameters? trigger2Parameters = null;

    WindowTriggerParameters windowTriggerParameters1 = new WindowTriggerParameters(Switches.Switch1, _deviceModel);
    WindowTriggerParameters windowTriggerParameters2 = new WindowTriggerParameters(Switches.Switch2, _deviceModel);

    // Analog switch/level has adaptive parameters
    if (_deviceModel is CleverLevelIolDeviceModel1011 model)
    {
      trigger1Parameters = new AdaptiveTriggerParameters(Switches.Switch1, model);
      trigger2Parameters = new AdaptiveTriggerParameters(Switches.Switch2, model);

      SignalCalculator = new BusinessLogic.SignalCalculator(model);
    }
    else
    {
      // Digital level switch
      MeasuredValue = "N/A";
    }

    // For non-1011 models the adaptive parameters are null, and TriggerTypeViewModel receives only
    // the window parameters.
    Switch1TriggerTypeVm = new TriggerTypeViewModel(windowTriggerParameters1, trigger1Parameters);
    Switch2TriggerTypeVm = new TriggerTypeViewModel(windowTriggerParameters2, trigger2Parameters);

    Polarity1Vm = new DeviceGroupRadioBoxViewModel(_parameterSet.Switch1OutputPolarityParameter);
    Polarity2Vm = new DeviceGroupRadioBoxViewModel(_parameterSet.Switch2OutputPolarityParameter);

    // Each output mode pairs a fixed label with radio buttons bound to that switch's output
    // settings parameter.
    Switch1OutputModeVm = new SwitchOutputModeViewModel(OutputMode1Name, new DeviceGroupRadioButtonsViewModel(_parameterSet.Switch1OutputSettingsParameter));
    Switch2OutputModeVm = new SwitchOutputModeViewModel(OutputMode2Name, new DeviceGroupRadioButtonsViewModel(_parameterSet.Switch2OutputSettingsParameter));

    // Device state and LED status come from the device model, not from the parameter set.
    SensorStatusViewModelParameterSet sensorStatusParameters = new()
    {
      DeviceStatusParameter = _deviceModel.GetParameter<DeviceStateParameter>(),
      LedStatus = _deviceModel.GetParameter<LedStatusParameter>(),
    };
    SensorStatusVm = new SensorStatusViewModel(sensorStatusParameters);


    // Subscriptions come before the visibility sync. The sync reads the current setting directly,
    // because no ValueChanged event fires for the initial value.
    ConnectEvents();
    UpdateAnalogOutputVisibility();
  }

  /// <summary>
  /// Formats the scaled level as a percentage with the N1 format. When switch 2 is in analog mode,
  /// the same value is converted to a current and shown in switch 2's after-function field.
  /// </summary>
  private void MeasurementSignaled(object sender, NumericSignaledEventArgs args)
  {
    MeasuredValue = $"{args.ScaledValue.ToNumberString("N1")} %";

    // This assumes the settings parameter exists whenever a measurement signal is subscribed,
    // since the null-forgiving operator suppresses the check.
    if (_parameterSet.Switch2OutputSettingsParameter!.IsStateActive(SwitchOutputSettingsParameterBase.States.Analog4To20mA))
    {
      // This is the value that Switch2Signaled keeps when CalculateSignals returns a null
      // after-function text.
      Switch2OutputAfterFunction = $"{SignalCalculator?.GetAnalogOutput(args.ScaledValue).ToNumberString("N2")} mA";
    }
  }

  /// <summary>
  /// Re-evaluates visibility whenever the switch 2 output mode changes, for example between
  /// switching and 4–20 mA.
  /// </summary>
  private void Switch2OutputSettingsParameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
  {
    UpdateAnalogOutputVisibility();
  }

  /// <summary>
  /// Example: args.Value 1 with polarity 0 gives sensorIsSwitched true and normallyOpen true. Any
  /// value other than 1 counts as not switched, and any polarity other than 0 counts as normally
  /// closed.
  /// </summary>
  private void Switch1Signaled(object sender, StateSignaledEventArgs args)
  {
    bool sensorIsSwitched = args.Value == 1; //True/False
    bool normallyOpen = _parameterSet.Switch1OutputPolarityParameter.Value == 0; //If not 0, it means we have complementary which equals normally closed.
    // The active output-settings state selects which function CalculateSignals applies at the
    // after-function stage.
    Enum relayActuatorStateFlag = _parameterSet.Switch1OutputSettingsParameter.ActualStateFlag;

    // A static call, so switching diagrams update on every device model even when the
    // SignalCalculator instance is null.
    BusinessLogic.SignalCalculator.CalculateSignals(sensorIsSwitched, normallyOpen, relayActuatorStateFlag, out string output, out Brush outputColor, out string outputAfterLogic, out Brush outputColorAfterLogic, out string outputAfterFunction, out Brush outputColorAfterFunction);
    Switch1Output = output;
    Switch1OutputColor = outputColor;
    Switch1OutputAfterLogic = outputAfterLogic;
    Switch1OutputColorAfterLogic = outputColorAfterLogic;
    Switch1OutputAfterFunction = outputAfterFunction;
    Switch1OutputColorAfterFunction = outputColorAfterFunction;
  }

  /// <summary>
  /// Same as Switch1Signaled except for the after-function text, which may be null here.
  /// </summary>
  private void Switch2Signaled(object? sender, StateSignaledEventArgs args)
  {
    bool sensorIsSwitched = args.Value == 1; //True/False
    bool normallyOpen = _parameterSet.Switch2OutputPolarityParameter.Value == 0; //If not 0, it means we have complementary which equals normally closed.
    Enum relayActuatorStateFlag = _parameterSet.Switch2OutputSettingsParameter.ActualStateFlag;

    BusinessLogic.SignalCalculator.CalculateSignals(sensorIsSwitched, normallyOpen, relayActuatorStateFlag, out string output, out Brush outputColor, out string outputAfterLogic, out Brush outputColorAfterLogic, out string? outputAfterFunction, out Brush outputColorAfterFunction);
    Switch2Output = output;
    Switch2OutputColor = outputColor;
    Switch2OutputAfterLogic = outputAfterLogic;
    Switch2OutputColorAfterLogic = outputColorAfterLogic;

    //Switch 2 output function is 4-20mA. Do not update if new value is null (=switch hasn't been switch yet).
    Switch2OutputAfterFunction = outputAfterFunction ?? Switch2OutputAfterFunction;
    // The colour is still assigned even when the after-function text is kept from before.
    Switch2OutputColorAfterFunction = outputColorAfterFunction;
  }
  #endregion Private Methods ##################################################
}

/// <summary>
/// Pairs an output mode label with its radio button view model, and passes Dispose down to it.
/// </summary>
public class SwitchOutputModeViewModel : Screen, IDeviceDocComponent, IDisposable
{
  private DeviceGroupRadioButtonsViewModel _switchOutputSettingsVm;

  public SwitchOutputModeViewModel(string switchOutputName, DeviceGroupRadioButtonsViewModel switchOutputSettingsVm)
  {
    SwitchOutputName = switchOutputName;
    SwitchOutputSettingsVm = switchOutputSettingsVm;
  }

  public string SwitchOutputName { get; }

  /// <summary>
  /// Assigned once from the constructor, but it raises change notification if it is replaced.
  /// </summary>
  public DeviceGroupRadioButtonsViewModel SwitchOutputSettingsVm
  {
    get => _switchOutputSettingsVm;
    set => Set(ref _switchOutputSettingsVm, value);
  }

  public void Dispose()
  {
    SwitchOutputSettingsVm?.Dispose();
  }
}

/// <summary>
/// Shows the device state title and the LED colour. It reads both once in its constructor but does
/// not subscribe itself; the owner must call ConnectEvents and later DisconnectEvents or Dispose.
/// </summary>
public class SensorStatusViewModel : Screen, IDeviceDocComponent, IDisposable
{
  private readonly SensorStatusViewModelParameterSet _parameterSet;

  /// <summary>
  /// Stays at the placeholder and black until the parameters report a state.
  /// </summary>
  private string _deviceStatus = DiagramDocViewModel.DefaultOutput;
  private Brush _ledColor = DiagramDocViewModel.DefaultBrush;

  public SensorStatusViewModel(SensorStatusViewModelParameterSet parameterSet)
  {
    _parameterSet = parameterSet;

    UpdateDeviceStatus();
    UpdateLed();
  }

  public Brush LedColor
  {
    get => _ledColor;
    set => Set(ref _ledColor, value);
  }

  public string DeviceStatus
  {
    get => _deviceStatus;
    set => Set(ref _deviceStatus, value);
  }

  public void Dispose()
  {
    DisconnectEvents();
  }

  #region Event handlers ######################################################

  /// <summary>
  /// The null-forgiving operators require both parameters to be set. DiagramDocViewModel fills both
  /// from the device model.
  /// </summary>
  public void ConnectEvents()
  {
    _parameterSet.LedStatus!.ValueChanged += LedStatus_ValueChanged;
    _parameterSet.DeviceStatusParameter!.ValueChanged += DeviceStatusParameter_ValueChanged;
  }

  private void DeviceStatusParameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
  {
    UpdateDeviceStatus();
  }

  private void LedStatus_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
  {
    UpdateLed();
  }

  /// <summary>
  /// Called by this class's Dispose, and also by DiagramDocViewModel.DisconnectEvents.
  /// </summary>
  public void DisconnectEvents()
  {
    _parameterSet.LedStatus!.ValueChanged -= LedStatus_ValueChanged;
    _parameterSet.DeviceStatusParameter!.ValueChanged -= DeviceStatusParameter_ValueChanged;
  }
  #endregion Event handlers ###################################################

  #region Private Methods ######################################################

  /// <summary>
  /// When no state is available, the previous title is kept instead of resetting to the
  /// placeholder.
  /// </summary>
  private void UpdateDeviceStatus()
  {
    if (_parameterSet.DeviceStatusParameter?.ActualDeviceState != null)
    {
      DeviceStatus = _parameterSet.DeviceStatusParameter.ActualDeviceState.Title;
    }
  }

  /// <summary>
  /// Builds a new brush from the reported colour on each change. The brush is frozen for the same
  /// cross-thread reason as the shared brushes in DiagramDocViewModel.
  /// </summary>
  private void UpdateLed()
  {
    if (_parameterSet.LedStatus?.ActualDeviceState == null)
    {
      return;
    }

    SolidColorBrush ledBrush = new SolidColorBrush(_parameterSet.LedStatus.ActualDeviceState.Color);
    ledBrush.Freeze();
    LedColor = ledBrush;
  }
  #endregion Private Methods ###################################################
}

/// <summary>
/// Plain holder for the two parameters read by SensorStatusViewModel. Both are nullable, and both
/// update methods tolerate a missing parameter.
/// </summary>
public class SensorStatusViewModelParameterSet
{
  public ILongParameter? DeviceStatusParameter { get; set; }
  public ILongParameter? LedStatus { get; set; }
}
