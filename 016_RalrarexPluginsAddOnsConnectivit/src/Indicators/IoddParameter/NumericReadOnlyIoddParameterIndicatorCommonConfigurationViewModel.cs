/*
 * Backs the "Common" configuration page of numeric read-only parameter indicators: decimals, unit
 * text, scale factor, offset and optional cyclic update. The properties write straight into fields
 * of the shared data object, which GetPersistentData returns as is. CanReset compares the current
 * values with the signal metadata, and Reset copies the metadata values back; any MetaDataChanged
 * event triggers Reset and so replaces user edits. Dispose removes that subscription and disposes
 * the cyclic update configuration.
 */
using System;
using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Visuals.Controls.Buttons;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter;

public class NumericReadOnlyIoddParameterIndicatorCommonConfigurationViewModel : IndicatorSubConfigurationItemBase, ICanHaveScaleAndUnit, IHaveHelpTipService, ICanHaveCyclicUpdateConfiguration, IDisposable
{
    /// <summary>
    /// Shared with the persistence layer: the setters change its fields by ref and
    /// GetPersistentData hands out this instance.
    /// </summary>
    private readonly NumericReadOnlyIoddParameterIndicatorConfigurationData _data;
    private readonly ISignalMetaData _signalMetaData;
    public override string Name { get; } = "Common";

    public NumericReadOnlyIoddParameterIndicatorCommonConfigurationViewModel(NumericReadOnlyIoddParameterIndicatorConfigurationData data, IParameterContentSource ioddParameterContentSource, ISignalMetaData signalMetaData)
    {
        _data = data ?? throw new ArgumentNullException(nameof(data));
        _signalMetaData = signalMetaData ?? throw new ArgumentNullException(nameof(signalMetaData));
        _signalMetaData.MetaDataChanged += SignalMetaData_MetaDataChanged;
        // Left null when the source's cyclic update switch cannot do cyclic updates.
        if (ioddParameterContentSource.CyclicUpdateSwitch.CanDoCyclicUpdate)
        {
            CyclicUpdateConfiguration = new CyclicUpdateConfiguration(data, ioddParameterContentSource.CyclicUpdateSwitch);
        }
    }

    public ICyclicUpdateConfiguration? CyclicUpdateConfiguration { get; }

    public int Decimals
    {
        get => _data.Decimals;
        set
        {
            // Set returns true only for a changed value, and only then is CanReset re-raised.
            if (Set(ref _data.Decimals, value))
            {
                NotifyOfPropertyChange(nameof(CanReset));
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
                NotifyOfPropertyChange(nameof(CanReset));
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
                NotifyOfPropertyChange(nameof(CanReset));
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
                NotifyOfPropertyChange(nameof(CanReset));
            }
        }
    }
    public IHelpTipService? HelpTipService { get; set; }

    /// <summary>
    /// Exact double comparison via Equals: metadata scale 1 and user scale 0.1 gives true, and
    /// changing any one of the four values back re-enables nothing else.
    /// </summary>
    public bool CanReset => !ScaleFactor.Equals(_signalMetaData.ScaleFactor) 
        || !Offset.Equals(_signalMetaData.Offset) 
        || Decimals != _signalMetaData.SuggestedDecimals 
        || UnitText != _signalMetaData.UnitText;
    
    public void Dispose()
    {
        _signalMetaData.MetaDataChanged -= SignalMetaData_MetaDataChanged;
        (CyclicUpdateConfiguration as IDisposable)?.Dispose();
    }

    /// <summary>
    /// Does nothing for arguments that are not a HelpTipIconButton or when no HelpTipService is
    /// assigned.
    /// </summary>
    public void HelpTipButtonPressed(object? args)
    {
        if (args is not HelpTipIconButton btn)
        {
            return;
        }

        HelpTipService?.Show(btn.HelptipId, btn);
    }

    public void Reset()
    {
        // Goes through the setters, so each field raises its own change notification and CanReset.
        ScaleFactor = _signalMetaData.ScaleFactor;
        Offset = _signalMetaData.Offset;
        UnitText = _signalMetaData.UnitText;
        Decimals = _signalMetaData.SuggestedDecimals;
    }

    public override PersistentData GetPersistentData() => _data;

    /// <summary>
    /// Copies the current values into the caller's object; data of any other type is ignored.
    /// </summary>
    public override void FillPersistentData(PersistentData? data)
    {
        if (data is not NumericReadOnlyIoddParameterIndicatorConfigurationData typedData)
        {
            return;
        }

        typedData.CyclicUpdate = _data.CyclicUpdate;
        typedData.UnitText = _data.UnitText;
        typedData.Decimals = _data.Decimals;
        typedData.ScaleFactor = _data.ScaleFactor;
        typedData.Offset = _data.Offset;
    }

    /// <summary>
    /// Base data supplies only CyclicUpdate and UnitText; the numeric fields are read only from the
    /// numeric subtype, otherwise they keep their values. Fields are written directly, so no change
    /// notifications are raised.
    /// </summary>
    public override void ReadPersistentData(PersistentData? data)
    {
        if (data is not IoddParameterIndicatorConfigurationData typedDataBase)
        {
            return;
        }
        _data.CyclicUpdate = typedDataBase.CyclicUpdate;
        _data.UnitText = typedDataBase.UnitText;

        if (data is not NumericReadOnlyIoddParameterIndicatorConfigurationData typedData)
        {
            return;
        }

        _data.Decimals = typedData.Decimals;
        _data.ScaleFactor = typedData.ScaleFactor;
        _data.Offset = typedData.Offset;
    }
    
    private void SignalMetaData_MetaDataChanged(object? sender, EventArgs e)
    {
        Reset();
    }
}
