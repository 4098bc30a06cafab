/*
 * Turns updates of a numeric signal into display text and a unit for a right-pane tile. Signaled
 * reformats the latest scaled value, wrapping negative values into the positive range for the
 * position signal. UnitChanged updates Unit, and Dispose removes both subscriptions.
 * MeasurementText stays unset until the first signal arrives.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.RightPane.MeasurementValue;

/// <summary>
/// View model data of number of a measurement value
/// </summary>
public class MeasurementValueViewModel : Screen, IDisposable
{
    private readonly INumericSignal _measurementSignal;
    private string _measurementText;
    /// <summary>
    /// Shown until the signal reports a unit through UnitChanged.
    /// </summary>
    private Unit _unit = Unit.Revolutions;
    private string _title;

    /// <summary>
    /// A plain property without change notification; it affects only the text produced by later
    /// signals.
    /// </summary>
    public bool InvalidUnit { get; set; }

    public string MeasurementText
        {
        get => _measurementText;
        set => Set(ref _measurementText, value);
        }

    public Unit Unit
        {
        get => _unit;
        set => Set(ref _unit, value);
        }

    public string Title
        {
        get => _title;
        set => Set(ref _title, value);
        }

    public MeasurementValueViewModel(INumericSignal measurementSignal, string title)
        {
        _title = title;
        _measurementSignal = measurementSignal;
        _measurementSignal.Signaled += MeasurementSignal_Signaled;
        _measurementSignal.UnitChanged += MeasurementSignal_UnitChanged;
        }

    private void MeasurementSignal_UnitChanged(object sender, UnitChangedEventArgs e)
        {
        Unit = e.Unit;
        }

    private void MeasurementSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
        // Events from senders that are not a concrete NumericSignal are ignored, leaving the text
        // unchanged.
        if (sender is not NumericSignal signalParameter) { return; }

        // Exact, case-sensitive name match; only this signal gets the negative-value wrap, and it
        // is formatted without the signal's NumberFormat.
        if (signalParameter.Name.Equals("SDL_DID_PDI1_POSITION"))
            {
            string scaledValueString = CultureUtils.ToNumberString(e.ScaledValue);
            // A single 360 is added, so -90 shows as 270.
            if (e.ScaledValue < 0)
            {
            scaledValueString = CultureUtils.ToNumberString(360.0 + e.ScaledValue);
            }

            // "---" replaces the number whenever InvalidUnit is true, although the formatted value
            // is still computed above.
            MeasurementText = InvalidUnit
                    ? "---"
                    : scaledValueString;
            }
        else
            {
            MeasurementText = InvalidUnit
                    ? "---"
                    : CultureUtils.ToNumberString(e.ScaledValue, signalParameter.NumberFormat);
            }
        }

    /// <summary>
    /// Dispose event of sub class
    /// </summary>
    public void Dispose()
        {
        // Detaches both handlers so the signal stops calling into this view model after disposal.
        if (_measurementSignal != null)
            {
            _measurementSignal.Signaled -= MeasurementSignal_Signaled;
            _measurementSignal.UnitChanged -= MeasurementSignal_UnitChanged;
            }
        }
    }
