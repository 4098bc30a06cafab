/*
 * Edits a boolean indicator's settings by writing straight into the data object it was given, so
 * GetPersistentData returns that same object rather than a copy. TextOn and TextOff are not
 * stored. They are built from the description of the chosen display mode, once at construction and
 * again through the callback registered for ValueDisplayMode. FillPersistentData copies the two
 * stored fields out to another data object. ReadPersistentData copies them back in through the
 * public properties, so they go through Set like an edit would.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Persistance;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter;

public class BooleanIoddParameterIndicatorConfigurationViewModel
    : IndicatorSubConfigurationItemBase,
        IDisposable
{
    private readonly BooleanIoddParameterIndicatorConfigurationData _data;
    private readonly PropertyChangedDistributor _pcd;
    private string _textOff;

    private string _textOn;

    public BooleanIoddParameterIndicatorConfigurationViewModel(
        BooleanIoddParameterIndicatorConfigurationData data
    )
    {
        _data = data ?? throw new ArgumentNullException(nameof(data));
        // The callback is registered under the ValueDisplayMode property name before the first
        // explicit call, so the on/off texts come from the stored mode from the start.
        _pcd = new PropertyChangedDistributor(this);
        _pcd.Add(nameof(ValueDisplayMode), UpdateValueDisplayTexts);
        UpdateValueDisplayTexts();
    }

    public override string Name { get; } = "Toggle Switch";

    public KeyValuePair<BooleanValueDisplayModeEnum, string>[] ValueDisplayModes { get; } =
        EnumUtils.GetEnumValuesWithDescription<BooleanValueDisplayModeEnum>();

    public bool InvertLogic
    {
        get => _data.InvertLogic;
        // Set receives a reference to the data field itself, so an edit lands directly in the
        // shared data object.
        set => Set(ref _data.InvertLogic, value);
    }

    public BooleanValueDisplayModeEnum ValueDisplayMode
    {
        get => _data.BooleanValueDisplayMode;
        set => Set(ref _data.BooleanValueDisplayMode, value);
    }

    public string TextOff
    {
        get => _textOff;
        set => Set(ref _textOff, value);
    }

    public string TextOn
    {
        get => _textOn;
        set => Set(ref _textOn, value);
    }

    public void Dispose()
    {
        _pcd?.Dispose();
    }

    public override PersistentData? GetPersistentData()
    {
        return _data;
    }

    public override void FillPersistentData(PersistentData? data)
    {
        if (data is not BooleanIoddParameterIndicatorConfigurationData d)
        {
            return;
        }

        d.InvertLogic = _data.InvertLogic;
        d.BooleanValueDisplayMode = _data.BooleanValueDisplayMode;
    }

    public override void ReadPersistentData(PersistentData? data)
    {
        if (data is not BooleanIoddParameterIndicatorConfigurationData d)
        {
            return;
        }

        // Setting the mode through the property, not the field, keeps the derived on/off texts
        // tied to it.
        ValueDisplayMode = d.BooleanValueDisplayMode;
        InvertLogic = d.InvertLogic;
    }

    private void UpdateValueDisplayTexts()
    {
        // The description must have the form "on/off" with at least one '/'; index 0 is the on
        // text and index 1 the off text, and a description without '/' makes texts[1] throw.
        var texts = EnumUtils.GetDescription(ValueDisplayMode).Split('/');

        TextOn = texts[0];
        TextOff = texts[1];
    }
}
