/*
 * Shows a numeric signal as formatted text with a unit and a copy-to-clipboard button. The
 * constructor registers unit, scale factor, offset and decimals as shared settings, routed to
 * Configuration.CommonConfiguration. On every source update, the value handler applies the scale
 * and offset and formats the result with StringFormat. OnConfigurationChanged replaces a
 * PropertyChangedDistributor on the current common configuration. That distributor rebuilds the
 * format when Decimals changes and forwards UnitText notifications.
 */
using System.ComponentModel;
using Ralrarex.Common.EventHandling;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Numeric;

[Indicator(typeof(double))]
[Indicator(typeof(float))]
[Indicator(typeof(int))]
[Indicator(typeof(uint))]
[Indicator(typeof(short))]
[Indicator(typeof(ushort))]
[Indicator(typeof(long))]
[Indicator(typeof(ulong))]
[Indicator(typeof(byte))]
[Indicator(typeof(INumericReadOnlyIoddParameter), false)]
[DisplayName("Numeric indicator")]
public class NumericIndicatorViewModel : IndicatorViewModel<object, NumericIndicatorConfigurationViewModel>, IHaveCopyValueToClipboardButton
{
    /// <summary>
    /// One tracker exists per configuration object. It is disposed and replaced whenever the
    /// configuration changes, and disposed in Dispose.
    /// </summary>
    private PropertyChangedDistributor _configUpdateTracker;

    public NumericIndicatorViewModel(IndicatorConstructionParameters parameters) : base(parameters)
    {
        // The getters and setters read Configuration at call time, so they follow whichever
        // configuration is current. The setters go through the common configuration's setters,
        // which notify CanReset.
        SharedSettings.Register(ShareableSettings.UnitText,
            () => Configuration.CommonConfiguration.UnitText,
            (string value) =>
            {
                Configuration.CommonConfiguration.UnitText = value;
            });

        SharedSettings.Register(ShareableSettings.ScaleFactor,
            () => Configuration.CommonConfiguration.ScaleFactor,
            (double value) =>
            {
                Configuration.CommonConfiguration.ScaleFactor = value;
            });

        SharedSettings.Register(ShareableSettings.Offset,
            () => Configuration.CommonConfiguration.Offset,
            (double value) =>
            {
                Configuration.CommonConfiguration.Offset = value;
            });

        SharedSettings.Register(ShareableSettings.Decimals,
            () => Configuration.CommonConfiguration.Decimals,
            (int value) =>
            {
                Configuration.CommonConfiguration.Decimals = value;
            });

        // The button reads DisplayedValue only when it is used, so it copies the latest text.
        CopyValueToClipboardButtonViewModel = new CopyValueToClipboardButtonViewModel(parameters.Clipboard, () => DisplayedValue);
    }

    public CopyValueToClipboardButtonViewModel CopyValueToClipboardButtonViewModel { get; }
    /// <summary>
    /// Change notification for this property comes from the tracker set up in
    /// OnConfigurationChanged.
    /// </summary>
    public string UnitText => Configuration.CommonConfiguration.UnitText;
    public string DisplayedValue
    {
        get => _displayValue;
        set => Set(ref _displayValue, value);
    }

    private string _displayValue;

    public override void Dispose()
    {
        base.Dispose();
        _configUpdateTracker?.Dispose();
    }

    /// <summary>
    /// The text is recomputed on every call, whatever valueChanged says, using the scale, offset
    /// and format in effect at that moment.
    /// </summary>
    protected override void OnSourceValueChanged(bool valueChanged)
    {
        DisplayedValue = ValueHandler.HandleDoubleValueAndGetDisplayString(Content,
                                                                           Configuration.CommonConfiguration.ScaleFactor,
                                                                           Configuration.CommonConfiguration.Offset,
                                                                           StringFormat);
    }

    protected override void OnConfigurationChanged()
    {
        base.OnConfigurationChanged();
        // Disposing the old tracker stops the previous configuration object from driving updates.
        _configUpdateTracker?.Dispose();
        _configUpdateTracker = new PropertyChangedDistributor(Configuration.CommonConfiguration);
        _configUpdateTracker.Add(nameof(Configuration.CommonConfiguration.Decimals), UpdateStringFormat);
        _configUpdateTracker.Add(nameof(Configuration.CommonConfiguration.UnitText), () => NotifyOfPropertyChange(nameof(UnitText)));
        // The format is applied immediately because the tracker reacts only to later Decimals
        // changes.
        UpdateStringFormat();
    }

    private void UpdateStringFormat()
    {
        StringFormat = GetNumericValueStringFormat(Configuration.CommonConfiguration.Decimals);
    }
}
