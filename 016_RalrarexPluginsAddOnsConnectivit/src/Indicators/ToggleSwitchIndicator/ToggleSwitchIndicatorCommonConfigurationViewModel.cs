/*
 * Exposes the common toggle switch settings, invert logic and value display mode, by editing
 * fields of a ToggleSwitchIndicatorConfigurationData that it shares with its owner. The on and off
 * labels come from the display mode's description split on '/'. They are recomputed whenever
 * ValueDisplayMode changes, through the PropertyChangedDistributor, and OverrideOnOffTexts can
 * replace them. FillPersistentData and ReadPersistentData copy the two stored fields to or from
 * another data object of the same type.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Persistance;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.ToggleSwitchIndicator
{
    public class ToggleSwitchIndicatorCommonConfigurationViewModel : IndicatorSubConfigurationItemBase
    {
        private readonly ToggleSwitchIndicatorConfigurationData _data;
        private readonly PropertyChangedDistributor _pcd;
        private string _textOff;
        private string _textOn;

        public KeyValuePair<BooleanValueDisplayModeEnum, string>[] ValueDisplayModes { get; } =
            EnumUtils.GetEnumValuesWithDescription<BooleanValueDisplayModeEnum>();

        public ToggleSwitchIndicatorCommonConfigurationViewModel(ToggleSwitchIndicatorConfigurationData data)
        {
            // A null argument is replaced with default data, so the properties below never read
            // from null.
            _data = data ?? new ToggleSwitchIndicatorConfigurationData();

            _pcd = new PropertyChangedDistributor(this);
            _pcd.Add(nameof(ValueDisplayMode), UpdateValueDisplayTexts);
            // Sets the labels once at start, because the distributor only reacts to later changes.
            UpdateValueDisplayTexts();
        }


        public override string Name => "Common";

        public bool InvertLogic
        {
            get => _data.InvertLogic;
            // Set writes into the shared data object by ref, so the owning configuration view
            // model sees the change at once.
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
            private set => Set(ref _textOff, value);
        }

        public string TextOn
        {
            get => _textOn;
            private set => Set(ref _textOn, value);
        }

        /// <summary>
        /// The labels set here are overwritten again the next time ValueDisplayMode changes.
        /// </summary>
        public void OverrideOnOffTexts(string textOn, string textOff)
        {
            TextOn = textOn;
            TextOff = textOff;
        }

        public void Dispose()
        {
            _pcd?.Dispose();
        }
        
        public override PersistentData GetPersistentData()
        {
            return _data;
        }

        public override void FillPersistentData(PersistentData data)
        {
            // Data of another type is ignored, in both this method and ReadPersistentData.
            if (data is not ToggleSwitchIndicatorConfigurationData typedData)
            {
                return;
            }
            typedData.BooleanValueDisplayMode = _data.BooleanValueDisplayMode;
            typedData.InvertLogic = _data.InvertLogic;
        }

        public override void ReadPersistentData(PersistentData data)
        {
            if (data is not ToggleSwitchIndicatorConfigurationData typedData)
            {
                return;
            }
            // Assigning through the properties raises change notifications, so reading a new
            // display mode also recomputes the labels.
            ValueDisplayMode = typedData.BooleanValueDisplayMode;
            InvertLogic = typedData.InvertLogic;
        }

        private void UpdateValueDisplayTexts()
        {
            // The description must contain a '/'. For example, "On/Off" gives TextOn "On" and
            // TextOff "Off"; without a '/', reading index 1 throws IndexOutOfRangeException.
            var textOptions = EnumUtils.GetDescription(ValueDisplayMode).Split('/');

            TextOn = textOptions[0];
            TextOff = textOptions[1];
        }
    }
}
