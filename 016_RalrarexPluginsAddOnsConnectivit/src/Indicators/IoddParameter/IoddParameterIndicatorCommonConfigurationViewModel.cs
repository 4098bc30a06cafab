/*
 * Builds the "Common" settings group for an IODD parameter indicator from what the parameter
 * source supports, and stores results in the data object shared with the parent view model. A
 * cyclic update setting exists only if the source's update switch allows it. A unit text editor
 * exists only for read-only numeric parameters. AnySettingsActive tells the parent whether the
 * group has anything to show. The persistence methods copy CyclicUpdate and UnitText between data
 * objects.
 */
using System;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter;

public class IoddParameterIndicatorCommonConfigurationViewModel
    : IndicatorSubConfigurationItemBase,
        ICanHaveCyclicUpdateConfiguration,
        IDisposable
{
    private readonly IoddParameterIndicatorConfigurationData _data;
    private EditBoxViewModel _unitTextEditVm;

    public IoddParameterIndicatorCommonConfigurationViewModel(
        IoddParameterIndicatorConfigurationData data,
        IParameterContentSource ioddParameterContentSource
    )
    {
        _data = data;

        if (ioddParameterContentSource.CyclicUpdateSwitch.CanDoCyclicUpdate)
        {
            CyclicUpdateConfiguration = new CyclicUpdateConfiguration(
                data,
                ioddParameterContentSource.CyclicUpdateSwitch
            );
        }

        // This is an exact type match, so a value type that only derives from or implements this
        // interface gets no unit text editor.
        if (ioddParameterContentSource.ValueType == typeof(INumericReadOnlyIoddParameter))
        {
            UnitTextSettingActive = true;
            // The default unit comes from the table item's value editor, and is empty when the
            // item is not a parameter view model or has no unit. A confirmed edit is written
            // straight into _data.UnitText.
            UnitTextEditVm = new EditBoxViewModel
            {
                DefaultText =
                    (
                        ioddParameterContentSource.TableItem as IParameterViewModel
                    )?.ValueEditor.Unit ?? string.Empty,
                EditingMode = EditBoxViewModel.EditingModes.Always,
                InputConfirmationCallback = newValue => _data.UnitText = newValue,
            };

            // A stored unit text wins. When it is null the editor starts at the default unit, and
            // nothing is written to _data until an edit is confirmed.
            UnitTextEditVm.SetText(_data.UnitText ?? UnitTextEditVm.DefaultText);
        }
    }

    public override string Name { get; } = "Common";

    public bool UnitTextSettingActive { get; }

    public EditBoxViewModel UnitTextEditVm
    {
        get => _unitTextEditVm;
        private set => Set(ref _unitTextEditVm, value);
    }

    /// <summary>
    /// False when neither optional setting was created, and then the parent leaves this group out.
    /// </summary>
    public bool AnySettingsActive => UnitTextSettingActive || CyclicUpdateConfiguration != null;

    public ICyclicUpdateConfiguration? CyclicUpdateConfiguration { get; }

    public void Dispose()
    {
        UnitTextEditVm?.Dispose();
        // Cleared through the setter after disposal, so the property never hands out a disposed
        // editor.
        UnitTextEditVm = null;
        (CyclicUpdateConfiguration as IDisposable)?.Dispose();
    }

    public override PersistentData? GetPersistentData()
    {
        return _data;
    }

    public override void FillPersistentData(PersistentData? data)
    {
        if (data is not IoddParameterIndicatorConfigurationData d)
        {
            return;
        }

        d.CyclicUpdate = _data.CyclicUpdate;
        d.UnitText = _data.UnitText;
    }

    public override void ReadPersistentData(PersistentData? data)
    {
        if (data is not IoddParameterIndicatorConfigurationData d)
        {
            return;
        }

        _data.CyclicUpdate = d.CyclicUpdate;
        _data.UnitText = d.UnitText;
    }
}
