/*
 * Shows a numeric signal as a label plus a live value text with its unit, and supplies that label
 * and value for parameter export. The constructor copies the title, tool tip, unit and number
 * format from the signal. Activation subscribes to the signal's value and unit events, and
 * deactivation removes both handlers, so the text follows the device only while the component is
 * active.
 */
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

#region Usings

#endregion

public class DeviceGroupTextAndTextBlockSignalViewModel : DeviceGroupComponentBase, IComponentWithUnit, IHaveParameterExportInfo
{
    private readonly NumberFormat _numberFormat;

    private readonly INumericSignal _signal;
    private bool _boldValueText;
    private string _descriptionToolTip;
    /// <summary>
    /// Stays null until the first Signaled event arrives after activation.
    /// </summary>
    private string _signalValueText;
    private Unit _unit;

    public DeviceGroupTextAndTextBlockSignalViewModel(INumericSignal signal, bool boldValueText = false)
    {
        DescriptionText = signal.Title + ":";
        DescriptionToolTip = signal.TitleToolTip;
        BoldValueText = boldValueText;
        Unit = signal.Unit;
        _numberFormat = signal.NumberFormat;
        _signal = signal;
    }

    public string SignalValueText
    {
        get => _signalValueText;
        private set => Set(ref _signalValueText, value);
    }

    public Unit Unit
    {
        get => _unit;
        set => Set(ref _unit, value);
    }

    public bool BoldValueText
    {
        get => _boldValueText;
        set => Set(ref _boldValueText, value);
    }

    public string DescriptionToolTip
    {
        get => _descriptionToolTip;
        set => Set(ref _descriptionToolTip, value);
    }

    #region IHaveParameterExportInfo

    /// <summary>
    /// Export follows visibility, so hidden rows are left out of the export.
    /// </summary>
    public bool CanBeExported => IsVisible;

    public string ExportableDisplayName => DescriptionText;

    /// <summary>
    /// With Unit.None only the value text is exported; for any other unit the unit's description is
    /// appended after a single space.
    /// </summary>
    public string ExportableDisplayValue => Unit is Unit.None ? SignalValueText : $"{SignalValueText} {Unit.GetDescription()}";

    #endregion

    protected override async Task OnActivateAsync(CancellationToken cancellationToken)
    {
        await base.OnActivateAsync(cancellationToken);

        _signal.Signaled += Signal_Signaled;
        _signal.UnitChanged += Signal_UnitChanged;
    }

    protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
    {
        await base.OnDeactivateAsync(close, cancellationToken);

        _signal.Signaled -= Signal_Signaled;
        _signal.UnitChanged -= Signal_UnitChanged;
    }

    private void Signal_UnitChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events.UnitChangedEventArgs e)
    {
        Unit = e.Unit;
    }

    private void Signal_Signaled(object sender, NumericSignaledEventArgs e)
    {
        // Formats the scaled value using the number format's description as the format string. A
        // null result becomes an empty string, so the bound text is never null once a value has
        // arrived.
        SignalValueText = e.ScaledValue.ToNumberString(_numberFormat.GetDescription(), 15) ?? "";
    }
}
