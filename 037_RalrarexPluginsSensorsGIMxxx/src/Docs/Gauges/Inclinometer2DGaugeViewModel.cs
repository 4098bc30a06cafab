/*
 * View model for a two-axis inclinometer gauge that follows a longitudinal and a lateral slope
 * signal and keeps each scaled value with a formatted text version. It offers four background
 * image paths, for horizontal and vertical mounting along X and Y, picked from the concrete device
 * model type. It mirrors the mounting orientation from IOrientationSettings into two bool
 * properties, shows the selector only when the settings are adjustable, and writes a changed
 * choice back through IAdjustableOrientationSettings. The constructor reads the orientation and
 * subscribes to its changes before attaching the signals, and Dispose detaches all three handlers.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.GIMxxx.Orientation;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Caliburn.Micro;
using System;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Docs.Gauges;

public class Inclinometer2DGaugeViewModel : Screen, IDeviceDocComponent, IDisposable
{
    private const string ResourcePath = "/Ralrarex.Plugins.Sensors.GIMxxx;Component/resources/";

    private const string Gim140RHorizontalX = "D-0838-0-DCH-GIM140R-bg_print.png";
    private const string Gim140RHorizontalY = "D-0837-0-DCH-GIM140R-bg_print.png";
    private const string Gim140RVerticalX = "D-0836-0-DCH-GIM140R-bg_print.png";
    private const string Gim140RVerticalY = "D-0837-0-DCH-GIM140R-bg_print_vert.png";

    private const string Gim500HorizontalX = "D-0759-0-DCH-GIM500-bg_print.png";
    private const string Gim500HorizontalY = "D-0760-0-DCH-GIM500-bg_print.png";
    private const string Gim500VerticalX = "D-0757-0-DCH-GIM500-bg_print.png";
    private const string Gim500VerticalY = "D-0760-0-DCH-GIM500-bg_print_vert.png";

    private const string Gim600HorizontalX = "GIM600R_Front_1_Kabel_Alu-bg_screen.png";
    private const string Gim600HorizontalY = "GIM600R_Side_1_Kabel_Alu-bg_screen.png";
    private const string Gim600VerticalX = "GIM600R_Top_1_Kabel_Alu-bg_screen.png";
    private const string Gim600VerticalY = "GIM600R_Side_1_Kabel_Alu-bg_screen_vert.png";

    private const string Gim700HorizontalX = "D-0859-0-DCH-GIM741DR-bg_print.png";
    private const string Gim700HorizontalY = "D-0868-0-DCH-GIM741DR-bg_print.png";
    private const string Gim700VerticalX = "D-0860-0-DCH-GIM741DR-bg_print.png";
    private const string Gim700VerticalY = "D-0868-0-DCH-GIM741DR-bg_print_vert.png";

    private readonly IDeviceModel _deviceModel;

    private readonly IOrientationSettings _orientationSettings;
    private bool _isHorizontalMountingPosition;
    private bool _isVerticalMountingPosition;
    private double _lateralValue;
    private double _longitudinalValue;
    private bool _showMountingPositionSelection;

    private INumericSignal _slopeLateralSignal;
    private INumericSignal _slopeLongitudinalSignal;

    public Inclinometer2DGaugeViewModel(
        IDeviceModel deviceModel,
        IOrientationSettings orientationSettings,
        INumericSignal slopeLongitudinalSignal,
        INumericSignal slopeLateralSignal,
        bool readOnly)
    {
        _orientationSettings = orientationSettings;
        ReadOnly = readOnly;
        _deviceModel = deviceModel;
        // Orientation is read before the signals are attached, and orientationSettings must not be
        // null because it is dereferenced without a check.
        InitOrientation();
        UpdateSignals(slopeLongitudinalSignal, slopeLateralSignal);
    }

    /// <summary>
    /// Set only in the constructor and not read anywhere in this class, so it is exposed for
    /// bindings alone.
    /// </summary>
    public bool ReadOnly { get; }

    /// <summary>
    /// A null signal yields a null format, which GetValueAsString replaces with
    /// NumberFormat.General.
    /// </summary>
    public string LongitudinalValueText => GetValueAsString(LongitudinalValue, _slopeLongitudinalSignal?.NumberFormat);

    public string LateralValueText => GetValueAsString(LateralValue, _slopeLateralSignal?.NumberFormat);

    public double LongitudinalValue
    {
        get => _longitudinalValue;
        set
        {
            Set(ref _longitudinalValue, value);
            // The text property is derived from the value, so its change notification is raised
            // explicitly.
            NotifyOfPropertyChange(nameof(LongitudinalValueText));
        }
    }

    public double LateralValue
    {
        get => _lateralValue;
        set
        {
            Set(ref _lateralValue, value);
            NotifyOfPropertyChange(nameof(LateralValueText));
        }
    }

    public bool ShowMountingPositionSelection
    {
        get => _showMountingPositionSelection;
        set => Set(ref _showMountingPositionSelection, value);
    }

    public bool IsHorizontalMountingPosition
    {
        get => _isHorizontalMountingPosition;
        set
        {
            // Set returns false when the value is unchanged, so assigning the same flag again does
            // not write the orientation back to the settings.
            if (!Set(ref _isHorizontalMountingPosition, value)) return;
            SetOrientationOnDeviceModel();
        }
    }

    public bool IsVerticalMountingPosition
    {
        get => _isVerticalMountingPosition;
        set
        {
            // Same guard as the horizontal flag, and each real change recomputes the orientation
            // from both flags together.
            if (!Set(ref _isVerticalMountingPosition, value)) return;
            SetOrientationOnDeviceModel();
        }
    }

    public string HorizontalXImageSource => ResourcePath + GetHorizontalXImageSource();

    public string HorizontalYImageSource => ResourcePath + GetHorizontalYImageSource();

    public string VerticalXImageSource => ResourcePath + GetVerticalXImageSource();

    public string VerticalYImageSource => ResourcePath + GetVerticalYImageSource();

    public void Dispose()
    {
        // Only the handlers are detached here, and the settings object itself is not disposed.
        _orientationSettings.OrientationChanged -= Settings_OrientationChanged;
        _slopeLateralSignal?.UnsubscribeSignaled(SlopeLateralSignal_Signaled);
        _slopeLongitudinalSignal?.UnsubscribeSignaled(SlopeLongitudinalSignal_Signaled);
    }

    public void UpdateSignals(INumericSignal slopeLongitudinalSignal, INumericSignal slopeLateralSignal)
    {
        _slopeLongitudinalSignal?.UnsubscribeSignaled(SlopeLongitudinalSignal_Signaled);
        _slopeLongitudinalSignal = slopeLongitudinalSignal;
        _slopeLongitudinalSignal?.SubscribeSignaled(SlopeLongitudinalSignal_Signaled);
        // NaN shows "---" until the new longitudinal signal raises a value, so a reading from the
        // replaced signal does not linger.
        LongitudinalValue = double.NaN;

        _slopeLateralSignal?.UnsubscribeSignaled(SlopeLateralSignal_Signaled);
        _slopeLateralSignal = slopeLateralSignal;
        _slopeLateralSignal?.SubscribeSignaled(SlopeLateralSignal_Signaled);
        // The lateral signal is swapped and reset independently of the longitudinal one, and
        // either signal may be null.
        LateralValue = double.NaN;
    }

    private void InitOrientation()
    {
        // The current orientation is copied first, then the handler is attached so later changes
        // keep the flags in sync.
        UpdateOrientationProperties();
        _orientationSettings.OrientationChanged += Settings_OrientationChanged;
    }

    private void SetOrientationOnDeviceModel()
    {
        // With settings that are not adjustable the choice is not written anywhere, and the flags
        // simply keep their new values.
        if (!(_orientationSettings is IAdjustableOrientationSettings adjustableSettings)) return;
        // Vertical wins when both flags are true, so vertical gives Vertical, horizontal alone
        // gives Horizontal, and neither gives Unknown.
        var orientation = IsVerticalMountingPosition
            ? Orientation.Orientation.Vertical
            : IsHorizontalMountingPosition
                ? Orientation.Orientation.Horizontal
                : Orientation.Orientation.Unknown;
        adjustableSettings.SetOrientation(orientation);
    }

    private void UpdateOrientationProperties()
    {
        // The backing fields are written directly, not through the setters, so refreshing from the
        // settings does not call SetOrientationOnDeviceModel and write the same orientation back.
        // An Unknown orientation clears both flags.
        _isHorizontalMountingPosition = _orientationSettings.Orientation == Orientation.Orientation.Horizontal;
        _isVerticalMountingPosition = _orientationSettings.Orientation == Orientation.Orientation.Vertical;
        // Set raises its own notification, so the selector appears or hides as soon as the
        // settings type is known.
        ShowMountingPositionSelection = _orientationSettings is IAdjustableOrientationSettings;
        // Because the setters were bypassed, change notifications for both flags are raised here
        // explicitly.
        NotifyOfPropertyChange(nameof(IsHorizontalMountingPosition));
        NotifyOfPropertyChange(nameof(IsVerticalMountingPosition));
    }

    private void Settings_OrientationChanged(object sender, EventArgs e)
    {
        UpdateOrientationProperties();
    }

    private void SlopeLateralSignal_Signaled(object sender, NumericSignaledEventArgs e)
    {
        LateralValue = e.ScaledValue;
    }

    private void SlopeLongitudinalSignal_Signaled(object sender, NumericSignaledEventArgs e)
    {
        LongitudinalValue = e.ScaledValue;
    }

    private string GetHorizontalXImageSource()
    {
        // Matched on runtime type, so the one- and two-axis models of each family share an image,
        // and any unlisted type falls back to the GIM140R image.
        switch (_deviceModel)
        {
            case GIM140DeviceModel1Dim0540:
            case GIM140DeviceModel2Dim0540:
                return Gim140RHorizontalX;
            case GIM500DeviceModel1Dim0040:
            case GIM500DeviceModel2Dim0040:
                return Gim500HorizontalX;
            case Gim600DrDeviceModel1Dim0601:
            case Gim600DrDeviceModel2Dim0601:
            case Gim600DeviceModel1Dim0600:
            case Gim600DeviceModel2Dim0600:
                return Gim600HorizontalX;
            case GIM700DeviceModel1Dim0060:
            case GIM700DeviceModel2Dim0061:
                return Gim700HorizontalX;
        }

        return Gim140RHorizontalX;
    }

    /// <summary>
    /// Uses the same model-to-family mapping as the horizontal X lookup but returns the Y image,
    /// with the same GIM140R fallback.
    /// </summary>
    private string GetHorizontalYImageSource()
    {
        switch (_deviceModel)
        {
            case GIM140DeviceModel1Dim0540:
            case GIM140DeviceModel2Dim0540:
                return Gim140RHorizontalY;
            case GIM500DeviceModel1Dim0040:
            case GIM500DeviceModel2Dim0040:
                return Gim500HorizontalY;
            case Gim600DeviceModel1Dim0600:
            case Gim600DeviceModel2Dim0600:
            case Gim600DrDeviceModel1Dim0601:
            case Gim600DrDeviceModel2Dim0601:
                return Gim600HorizontalY;
            case GIM700DeviceModel1Dim0060:
            case GIM700DeviceModel2Dim0061:
                return Gim700HorizontalY;
        }

        return Gim140RHorizontalY;
    }

    /// <summary>
    /// Same mapping again, returning each family's vertical X image.
    /// </summary>
    private string GetVerticalXImageSource()
    {
        switch (_deviceModel)
        {
            case GIM140DeviceModel1Dim0540:
            case GIM140DeviceModel2Dim0540:
                return Gim140RVerticalX;
            case GIM500DeviceModel1Dim0040:
            case GIM500DeviceModel2Dim0040:
                return Gim500VerticalX;
            case Gim600DeviceModel1Dim0600:
            case Gim600DeviceModel2Dim0600:
            case Gim600DrDeviceModel1Dim0601:
            case Gim600DrDeviceModel2Dim0601:
                return Gim600VerticalX;
            case GIM700DeviceModel1Dim0060:
            case GIM700DeviceModel2Dim0061:
                return Gim700VerticalX;
        }

        return Gim140RVerticalX;
    }

    /// <summary>
    /// Same mapping again, returning each family's vertical Y image.
    /// </summary>
    private string GetVerticalYImageSource()
    {
        switch (_deviceModel)
        {
            case GIM140DeviceModel1Dim0540:
            case GIM140DeviceModel2Dim0540:
                return Gim140RVerticalY;
            case GIM500DeviceModel1Dim0040:
            case GIM500DeviceModel2Dim0040:
                return Gim500VerticalY;
            case Gim600DeviceModel1Dim0600:
            case Gim600DeviceModel2Dim0600:
            case Gim600DrDeviceModel1Dim0601:
            case Gim600DrDeviceModel2Dim0601:
                return Gim600VerticalY;
            case GIM700DeviceModel1Dim0060:
            case GIM700DeviceModel2Dim0061:
                return Gim700VerticalY;
        }

        return Gim140RVerticalY;
    }

    private static string GetValueAsString(double value, NumberFormat? numberFormat)
    {
        // NaN renders as "---", a null format falls back to General, and a null result from
        // ToNumberString becomes an empty string.
        return !double.IsNaN(value)
            ? value.ToNumberString(numberFormat ?? NumberFormat.General, 15) ?? ""
            : "---";
    }
}
