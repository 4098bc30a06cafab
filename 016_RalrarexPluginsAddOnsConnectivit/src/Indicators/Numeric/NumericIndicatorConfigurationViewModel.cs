/*
 * Builds the configuration dialog for a numeric indicator. It requires an observable content
 * source, derives signal metadata from it, and either reuses the stored configuration or seeds a
 * new one from the metadata. That configuration is wrapped in a common sub-configuration view
 * model and shown as the only group. Filling and reading persistent data are both delegated to
 * that sub-configuration.
 */
using System;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Numeric;

public class NumericIndicatorConfigurationViewModel : IndicatorConfigurationViewModel
{
    public NumericIndicatorConfigurationViewModel(IndicatorConstructionParameters parameters) : base(parameters)
    {
        // Any source that is not an IObservableContentSource throws an ArgumentException, so
        // numeric configuration exists only for signals.
        var source = parameters.TileContentSource as IObservableContentSource ?? throw new ArgumentException("Source has to be a signal");
        var signalMetaData = SignalMetaDataFactory.Create(source);
        // Missing stored data, or stored data of another type, falls back to defaults taken from
        // the metadata.
        var numericConfiguration = parameters.Data?.Configuration as NumericIndicatorConfigurationData ?? CreateNewConfigurationData(signalMetaData);
        CommonConfiguration = new NumericIndicatorCommonConfigurationViewModel(numericConfiguration, signalMetaData);
        // Without an assigned service, HelpTipButtonPressed on the sub-configuration shows
        // nothing.
        HelpTipServiceAllocator.AssignService(CommonConfiguration);
        Items.Add(new GroupViewModel<IndicatorSubConfigurationItemBase>(CommonConfiguration, CommonConfiguration.Name));
        AddMandatoryCyclicUpdateNoteIfNecessary(parameters.TileContentSource, parameters.DashboardColors);
    }

    public NumericIndicatorCommonConfigurationViewModel CommonConfiguration { get; set; }

    protected override Common.Persistance.PersistentData CreatePersistentData()
    {
        return new NumericIndicatorConfigurationData();
    }

    /// <summary>
    /// The base fills its part first, then the common configuration writes its four values into the
    /// same object.
    /// </summary>
    protected override void FillPersistentData(Common.Persistance.PersistentData data)
    {
        base.FillPersistentData(data);
        CommonConfiguration.FillPersistentData(data);
    }

    /// <summary>
    /// Only the common configuration reads here; the base is not called.
    /// </summary>
    protected override void ReadPersistentData(Common.Persistance.PersistentData data)
    {
        CommonConfiguration.ReadPersistentData(data);
    }

    /// <summary>
    /// The seeded values equal the metadata, so CanReset starts out false.
    /// </summary>
    private NumericIndicatorConfigurationData CreateNewConfigurationData(ISignalMetaData signalMetaData)
    {
        return new NumericIndicatorConfigurationData
        {
            ScaleFactor = signalMetaData.ScaleFactor,
            Offset = signalMetaData.Offset,
            UnitText = signalMetaData.UnitText,
            Decimals = signalMetaData.SuggestedDecimals
        };
    }
}
