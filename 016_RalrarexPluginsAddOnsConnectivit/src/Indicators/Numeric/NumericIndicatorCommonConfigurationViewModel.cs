/*
 * Edits a numeric indicator's decimals, unit text, scale factor and offset. These live directly in
 * one NumericIndicatorConfigurationData instance, so every edit lands in the object that
 * GetPersistentData returns. Each setter also raises a change notification for CanReset, which
 * compares the current values with the signal metadata. Whenever the metadata raises
 * MetaDataChanged, Reset overwrites all four values with the metadata defaults. Dispose must be
 * called to unsubscribe from that event.
 */
using System;
using Ralrarex.Common.HelpTip;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData;
using Ralrarex.Visuals.Controls.Buttons;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Numeric;

public class NumericIndicatorCommonConfigurationViewModel : IndicatorSubConfigurationItemBase, ICanHaveScaleAndUnit, IHaveHelpTipService, IDisposable
{
    /// <summary>
    /// This is a shared reference, not a copy. Its fields are handed to Set by ref, so there is no
    /// separate backing state in this view model.
    /// </summary>
    private readonly NumericIndicatorConfigurationData _data;
    private readonly ISignalMetaData _signalMetaData;

    public NumericIndicatorCommonConfigurationViewModel(NumericIndicatorConfigurationData data, ISignalMetaData signalMetaData)
    {
        // A null data argument becomes a fresh instance with ScaleFactor 1.0. signalMetaData must
        // not be null, because the next lines dereference it.
        _data = data ?? new NumericIndicatorConfigurationData();
        _signalMetaData = signalMetaData;
        _signalMetaData.MetaDataChanged += SignalMetaData_MetaDataChanged;
    }

    public override string Name => "Common";

    public int Decimals
    {
        get => _data.Decimals;
        set
        {
            // CanReset is re-notified only when Set reports that the value actually changed.
            if (Set(ref _data.Decimals, value))
            {
                NotifyOfPropertyChange(() => CanReset);
            }
        }
    }

    public bool HasScaleAndUnit => true;
    public string UnitText
    {
        get => _data.UnitText;
        set
        {
            if (Set(ref _data.UnitText, value))
            {
                NotifyOfPropertyChange(() => CanReset);
            }
        }
    }

    public double ScaleFactor
    {
        get => _data.ScaleFactor;
        set
        {
            if (Set(ref _data.ScaleFactor, value))
            {
                NotifyOfPropertyChange(() => CanReset);
            }
        }
    }

    public double Offset
    {
        get => _data.Offset;
        set
        {
            if (Set(ref _data.Offset, value))
            {
                NotifyOfPropertyChange(() => CanReset);
            }
        }
    }

    /// <summary>
    /// The doubles are compared with Equals, so NaN matches NaN. The strings are compared by value,
    /// so null and "" count as different. For example, ScaleFactor 2.0 against a metadata value of
    /// 1.0 makes this true.
    /// </summary>
    public bool CanReset => !ScaleFactor.Equals(_signalMetaData.ScaleFactor) || !Offset.Equals(_signalMetaData.Offset) || 
                            Decimals != _signalMetaData.SuggestedDecimals || UnitText != _signalMetaData.UnitText;
    public IHelpTipService HelpTipService { get; set; }

    public void Dispose()
    {
        _signalMetaData.MetaDataChanged -= SignalMetaData_MetaDataChanged;
    }

    /// <summary>
    /// Each assignment goes through its setter, so bindings and CanReset are notified. Afterwards
    /// CanReset is false as long as the metadata has not changed meanwhile.
    /// </summary>
    public void Reset()
    {
        ScaleFactor = _signalMetaData.ScaleFactor;
        Offset = _signalMetaData.Offset;
        UnitText = _signalMetaData.UnitText;
        Decimals = _signalMetaData.SuggestedDecimals;
    }

    /// <summary>
    /// Returns the live object that the setters write into, so later edits appear in it.
    /// </summary>
    public override Common.Persistance.PersistentData GetPersistentData()
    {
        return _data;
    }

    /// <summary>
    /// Targets of any other type are ignored silently; otherwise all four values are copied in.
    /// </summary>
    public override void FillPersistentData(Common.Persistance.PersistentData data)
    {
        var numericIndicatorConfiguration = data as NumericIndicatorConfigurationData;

        if (numericIndicatorConfiguration == null) { return; }

        numericIndicatorConfiguration.UnitText = UnitText;
        numericIndicatorConfiguration.ScaleFactor = ScaleFactor;
        numericIndicatorConfiguration.Offset = Offset;
        numericIndicatorConfiguration.Decimals = Decimals;
    }

    /// <summary>
    /// Values are assigned through the setters so that bindings and CanReset update.
    /// </summary>
    public override void ReadPersistentData(Common.Persistance.PersistentData data)
    {
        var numericConfiguration = data as NumericIndicatorConfigurationData;
        if (numericConfiguration == null) { return; }

        Decimals = numericConfiguration.Decimals;
        UnitText = numericConfiguration.UnitText;
        ScaleFactor = numericConfiguration.ScaleFactor;
        Offset = numericConfiguration.Offset;
    }

    /// <summary>
    /// Only a HelpTipIconButton argument is acted on. Nothing is shown when HelpTipService is
    /// unset.
    /// </summary>
    public void HelpTipButtonPressed(object args)
    {
        if (args is not HelpTipIconButton helpTipIconButton)
            return;

        HelpTipService?.Show(helpTipIconButton.HelptipId, helpTipIconButton);
    }

    /// <summary>
    /// Any metadata change discards the user's edits to all four settings.
    /// </summary>
    private void SignalMetaData_MetaDataChanged(object sender, EventArgs e)
    {
        Reset();
    }
}
