/*
 * Configuration dialog model for an IODD parameter indicator. It keeps one data object that is
 * either taken from the saved configuration or newly made, and hands it to up to two sub-models.
 * Each sub-model is added to Items as a group only when the parameter source supports it. When
 * persisting, the base class fills its part first and each sub-model then copies its fields into
 * the target. When reading, each sub-model pulls its fields back. Both sub-properties may stay
 * null, so every use of them checks for null.
 */
using System;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter;

public class IoddParameterIndicatorConfigurationViewModel
    : IndicatorConfigurationViewModel,
        IDisposable
{
    private readonly IoddParameterIndicatorConfigurationData _data;

    public IoddParameterIndicatorConfigurationViewModel(
        IndicatorConstructionParameters parameters
    )
        : base(parameters)
    {
        // A saved configuration of the right type is reused, and its values then become the live
        // state that the sub-models edit.
        _data =
            parameters.Data?.Configuration as IoddParameterIndicatorConfigurationData
            ?? new IoddParameterIndicatorConfigurationData();
        Configure(parameters);
    }

    public BooleanIoddParameterIndicatorConfigurationViewModel BooleanIndicatorConfiguration { get; private set; }

    public IoddParameterIndicatorCommonConfigurationViewModel CommonConfiguration { get; private set; }

    public void Dispose()
    {
        BooleanIndicatorConfiguration?.Dispose();
        CommonConfiguration?.Dispose();
    }

    protected override PersistentData CreatePersistentData()
    {
        // The derived type is returned so that the type checks in FillPersistentData and
        // ReadPersistentData match.
        return new IoddParameterIndicatorConfigurationData();
    }

    protected override void FillPersistentData(PersistentData? data)
    {
        base.FillPersistentData(data);

        if (data is not IoddParameterIndicatorConfigurationData d)
        {
            return;
        }

        CommonConfiguration?.FillPersistentData(d);

        if (BooleanIndicatorConfiguration != null)
        {
            // The target may lack nested boolean settings, so they are created before the boolean
            // sub-model copies its two fields into them.
            d.BooleanIndicatorConfiguration =
                d.BooleanIndicatorConfiguration ?? new BooleanIoddParameterIndicatorConfigurationData();
            BooleanIndicatorConfiguration.FillPersistentData(d.BooleanIndicatorConfiguration);
        }
    }

    protected override void ReadPersistentData(PersistentData? data)
    {
        if (data is not IoddParameterIndicatorConfigurationData d)
        {
            return;
        }

        CommonConfiguration?.ReadPersistentData(d);
        // If the saved data has no boolean settings, this passes null, and the sub-model's type
        // check then makes it leave its values unchanged.
        BooleanIndicatorConfiguration?.ReadPersistentData(d.BooleanIndicatorConfiguration);
    }

    private void Configure(IndicatorConstructionParameters parameters)
    {
        // Without a parameter content source no group is built, and both sub-properties stay null.
        if (parameters.TileContentSource is not IParameterContentSource ioddParameterContentSource)
        {
            return;
        }

        var lvm = new IoddParameterIndicatorCommonConfigurationViewModel(
            _data,
            ioddParameterContentSource
        );

        // The common model is kept and shown only if it has the cyclic update or the unit text
        // setting.
        if (lvm.AnySettingsActive)
        {
            CommonConfiguration = lvm;
            Items.Add(new GroupViewModel<IndicatorSubConfigurationItemBase>(CommonConfiguration, CommonConfiguration.Name));
        }

        // Boolean settings apply only when the parameter's value editor is a BooleanViewModel. The
        // nested data is created if missing and shared, so edits land in _data.
        if (ioddParameterContentSource.TableItem is IParameterViewModel { ValueEditor: BooleanViewModel })
        {
            _data.BooleanIndicatorConfiguration =
                _data.BooleanIndicatorConfiguration ?? new BooleanIoddParameterIndicatorConfigurationData();
            BooleanIndicatorConfiguration = new BooleanIoddParameterIndicatorConfigurationViewModel(
                _data.BooleanIndicatorConfiguration
            );
            Items.Add(new GroupViewModel<IndicatorSubConfigurationItemBase>(BooleanIndicatorConfiguration, BooleanIndicatorConfiguration.Name));
        }
    }
}
