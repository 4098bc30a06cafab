/*
 * Edits a sparkline's shared display settings: decimals, scale factor, offset and unit text. The
 * properties write straight into the SparklineIndicatorConfigurationData given to the constructor,
 * and GetPersistentData returns that same object. Defaults come from the signal metadata. Any
 * MetaDataChanged event calls Reset, which overwrites all four settings with the metadata values.
 * Dispose must be called to detach that handler from the metadata object.
 */
using System;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData;
using Ralrarex.Visuals.Controls.Buttons;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Sparkline {
    public class SparklineIndicatorCommonConfigurationViewModel : IndicatorSubConfigurationItemBase, ICanHaveScaleAndUnit, IHaveHelpTipService, IDisposable {
        private readonly SparklineIndicatorConfigurationData _data;

        private readonly ISignalMetaData _signalMetaData;

        public SparklineIndicatorCommonConfigurationViewModel(SparklineIndicatorConfigurationData data, ISignalMetaData signalMetaData) {
            _data = data;
            _signalMetaData = signalMetaData;
            _signalMetaData.MetaDataChanged += SignalMetaData_MetaDataChanged;
        }

        public override string Name => "Common";

        public int Decimals {
            get => _data.Decimals;
            set {
                // Set writes through the ref into the shared data object; CanReset is re-raised
                // only when the value actually changed.
                if (Set(ref _data.Decimals, value)) {
                    NotifyOfPropertyChange(nameof(CanReset));
                }
            }
        }

        public bool HasScaleAndUnit => true;

        public double ScaleFactor {
            get => _data.ScaleFactor;
            set {
                if (Set(ref _data.ScaleFactor, value)) {
                    NotifyOfPropertyChange(nameof(CanReset));
                }
            }
        }

        public string UnitText {
            get => _data.UnitText;
            set {
                if (Set(ref _data.UnitText, value)) {
                    NotifyOfPropertyChange(nameof(CanReset));
                }
            }
        }

        /// <summary>
        /// True when any of scale, offset, decimals or unit differs from the metadata. For example,
        /// scale 2 against metadata scale 1 enables Reset.
        /// </summary>
        public bool CanReset => !(ScaleFactor.Equals(_signalMetaData.ScaleFactor) && Offset.Equals(_signalMetaData.Offset) && Decimals == _signalMetaData.SuggestedDecimals && UnitText == _signalMetaData.UnitText);

        public IHelpTipService HelpTipService { get; set; }

        public double Offset {
            get => _data.Offset;
            set => Set(ref _data.Offset, value);
        }

        public void Dispose() {
            _signalMetaData.MetaDataChanged -= SignalMetaData_MetaDataChanged;
        }

        /// <summary>
        /// Each assignment goes through its setter, so change notifications fire for every property
        /// that actually moves.
        /// </summary>
        public void Reset() {
            ScaleFactor = _signalMetaData.ScaleFactor;
            Offset = _signalMetaData.Offset;
            UnitText = _signalMetaData.UnitText;
            Decimals = _signalMetaData.SuggestedDecimals;
        }

        public override void FillPersistentData(PersistentData data) {
            // Data of another type is ignored, and the target is left untouched.
            if (!(data is SparklineIndicatorConfigurationData target)) {
                return;
            }

            target.Decimals = Decimals;
            target.ScaleFactor = ScaleFactor;
            target.Offset = Offset;
            target.UnitText = UnitText;
        }

        public override void ReadPersistentData(PersistentData data) {
            // Goes through the setters rather than the fields so bindings and CanReset are
            // refreshed.
            if (!(data is SparklineIndicatorConfigurationData source)) {
                return;
            }

            Decimals = source.Decimals;
            ScaleFactor = source.ScaleFactor;
            Offset = source.Offset;
            UnitText = source.UnitText;
        }

        public override PersistentData GetPersistentData() => _data;

        public void HelpTipButtonPressed(object args) {
            // Only a HelpTipIconButton carries the help-tip id; other arguments are ignored, and
            // nothing is shown while no service is assigned.
            if (!(args is HelpTipIconButton button)) {
                return;
            }

            HelpTipService?.Show(button.HelptipId, button);
        }

        private void SignalMetaData_MetaDataChanged(object sender, EventArgs e) {
            // Metadata changes win over user edits: all four settings are replaced.
            Reset();
        }
    }
}
