/*
 * Edits an indicator's scale settings, namely unit, scale factor, offset, value range and range
 * mode, over a ScaleConfigurationData it edits in place. The constructor order matters: the data
 * must be set before the radio choices, and the auto-range calculator must exist before metadata
 * is applied, because applying metadata sets the mode and resets the calculator. Property
 * distributors forward auto-range limits and mode changes to the calculator, and they route the
 * calculator's Bounds back into StartValue and EndValue. Signal metadata fills every field when
 * the data is still default and again on each metadata change.
 */
using System;
using System.Windows;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Persistance;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData;
using Ralrarex.Visuals.Controls.Buttons;
using Ralrarex.Visuals.UserControls.ViewModels;
using AutoRangeCalculator = Ralrarex.Plugins.AddOns.Connectivity.Dashboard.RangeCalculators.AutoRangeCalculator;
using IAutoRangeCalculator = Ralrarex.Plugins.AddOns.Connectivity.Dashboard.RangeCalculators.IAutoRangeCalculator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    /// <summary>
    ///   Holds the settings for phys2graph scaling, unit, offset, autoRange and
    ///   XScale.
    /// </summary>
    public class
        ScaleConfigurationViewModel : IndicatorSubConfigurationItemBase, IDisposable, IHaveHelpTipService,
            ICanHaveScaleAndUnit
    {
        /// <summary>
        /// Feeds the calculator's Bounds changes back into StartValue and EndValue.
        /// </summary>
        private PropertyChangedDistributor _autoRangeBoundsUpdater;
        private IAutoRangeCalculator _autoRangeCalculator;
        /// <summary>
        /// Forwards MinAutoRange, MaxAutoRange and RangeMode changes of this view model to the
        /// calculator.
        /// </summary>
        private PropertyChangedDistributor _autoRangeParameterUpdater;
        private ScaleConfigurationData _data;
        /// <summary>
        /// Holds the previous scale factor, so a new factor rescales the range by the ratio between
        /// the two.
        /// </summary>
        private double _lastScaleFactor;
        /// <summary>
        /// Set while metadata is being applied, so the ScaleFactor setter then skips rescaling.
        /// </summary>
        private bool _settingAllMetaData;
        private ISignalMetaData _signalMetaData;
        private int _suggestedDecimals;

        /// <summary>
        ///   Initializes a new instance of the <see cref="ScaleConfigurationViewModel"/>
        ///   class.
        /// </summary>
        /// <param name="signalMetaData">The signal meta data.</param>
        /// <param name="data">The data.</param>
        /// <param name="hasScaleAndUnit">if set to <c>true</c> [show scale and unit settings].</param>
        /// <param name="hasXAxis">if set to <c>true</c> [has X axis].</param>
        /// <exception cref="ArgumentNullException">data</exception>
        public ScaleConfigurationViewModel(ISignalMetaData signalMetaData, ScaleConfigurationData data,
            bool hasScaleAndUnit = false, bool hasXAxis = false)
        {
            HasScaleAndUnit = hasScaleAndUnit;
            HasXAxis = hasXAxis;
            // Captured before the null check, so a null data falls back to 1.0 just long enough
            // for the throw on the next line.
            _lastScaleFactor = data?.ScaleFactor ?? 1.0;
            InitializeFromInternal(data ?? throw new ArgumentNullException(nameof(data)));
            InitializeRangeViewModel();
            InitAutoRangeCalculator();
            // Runs last, because applying metadata touches RangeModeViewModel, the calculator and
            // both distributors. A null signalMetaData throws when it is subscribed.
            InitializeMetaData(signalMetaData);
        }

        public event EventHandler SignalMetaDataApplied;

        /// <summary>
        ///   Gets the name of the setting item type.
        /// </summary>
        /// <value>The name of the setting item.</value>
        public override string Name => "Scale";

        public bool HasScaleAndUnit { get; }
        public bool HasXAxis { get; }
        public RadioBoxViewModel RangeModeViewModel { get; private set; }

        public string UnitText
        {
            get => _data.UnitText;
            set => Set(ref _data.UnitText, value);
        }

        public double ScaleFactor
        {
            get => _data.ScaleFactor;
            set
            {
                // Set returns true only on a real change, and a zero previous factor is skipped to
                // avoid dividing by zero. Example: last 1.0 and new 1000 give a ratio of 1000, so
                // a StartValue of 0.5 becomes 500.
                if (Set(ref _data.ScaleFactor, value) && !_settingAllMetaData && _lastScaleFactor != 0.0)
                {
                    var scaleFactor = _data.ScaleFactor / _lastScaleFactor;
                    Scale(scaleFactor);
                }

                // This is updated even when no rescale happened, so the next change is measured
                // from the current factor.
                _lastScaleFactor = _data.ScaleFactor;
            }
        }

        public double Offset
        {
            get => _data.Offset;
            set => Set(ref _data.Offset, value);
        }

        public int SuggestedDecimals
        {
            get => _suggestedDecimals;
            private set => Set(ref _suggestedDecimals, value);
        }

        public double? StartValue
        {
            get => _data.StartValue;
            set
            {
                // A start above the current end is dropped silently. UpdateRanges therefore clears
                // both bounds before setting a new pair.
                if (value == null || EndValue == null || value <= EndValue)
                {
                    Set(ref _data.StartValue, value);
                }
            }
        }

        public double? EndValue
        {
            get => _data.EndValue;
            set
            {
                if (value == null || StartValue == null || value >= StartValue)
                {
                    Set(ref _data.EndValue, value);
                }
            }
        }

        public RangeMode RangeMode
        {
            get => _data.RangeMode;
            set
            {
                Set(ref _data.RangeMode, value);
                // Keeps the radio selection in step when the mode is set from code rather than
                // from the UI.
                RangeModeViewModel.SelectItemById(_data.RangeMode);
            }
        }

        public bool CanResetAutoRange => RangeMode == RangeMode.GrowOnly;

        public double? MaxAutoRange
        {
            get => _data.MaxAutoRange;
            set => Set(ref _data.MaxAutoRange, value);
        }

        public double? MinAutoRange
        {
            get => _data.MinAutoRange;
            set => Set(ref _data.MinAutoRange, value);
        }

        public string XAxisMaxRangeText
        {
            get => _data.XAxisMaxRangeText;
            set => Set(ref _data.XAxisMaxRangeText, value);
        }

        public IHelpTipService HelpTipService { get; set; }

        /// <summary>
        /// Without an X axis, GrowAndShrink is not offered, so GrowOnly is the automatic default.
        /// </summary>
        private RangeMode DefaultAutoMode => !HasXAxis ? RangeMode.GrowOnly : RangeMode.GrowAndShrink;

        private bool SupportsGrowAndShrink => HasXAxis;

        public void Dispose()
        {
            _autoRangeParameterUpdater?.Dispose();
            _autoRangeBoundsUpdater?.Dispose();
            if (_signalMetaData != null)
                _signalMetaData.MetaDataChanged -= SignalMetaData_MetaDataChanged;
            // Detaches the selection handler before disposing the radio view model.
            RangeModeViewModel.PropertyChanged -= RangeModeViewModel_PropertyChanged;
            RangeModeViewModel.Dispose();
        }

        public override PersistentData GetPersistentData()
        {
            // Returns the live object rather than a copy, stamped with the concrete type.
            _data.ViewModelType = GetType().FullName;
            return _data;
        }

        public override void FillPersistentData(PersistentData data)
        {
            if (!(data is ScaleConfigurationData persistentData))
            {
                return;
            }

            // Copies every field except ViewModelType into the caller's object. An object of
            // another type is left untouched.
            persistentData.RangeMode = _data.RangeMode;
            persistentData.UnitText = _data.UnitText;
            persistentData.ScaleFactor = _data.ScaleFactor;
            persistentData.Offset = _data.Offset;
            persistentData.StartValue = _data.StartValue;
            persistentData.MinAutoRange = _data.MinAutoRange;
            persistentData.MaxAutoRange = _data.MaxAutoRange;
            persistentData.EndValue = _data.EndValue;
            persistentData.XAxisMaxRangeText = _data.XAxisMaxRangeText;
        }

        public override void ReadPersistentData(PersistentData data)
        {
            if (!(data is ScaleConfigurationData persistentData))
            {
                return;
            }

            // Setting this first makes the following ScaleFactor assignment a ratio of 1, so
            // loading does not rescale the range. In GrowOnly mode, a changed factor still resets
            // the calculator.
            _lastScaleFactor = persistentData.ScaleFactor;
            // The mode is set before the ranges, because switching to GrowAndShrink clears
            // StartValue and EndValue. Loading them afterwards keeps the stored values.
            RangeMode = persistentData.RangeMode;
            UnitText = persistentData.UnitText;
            ScaleFactor = persistentData.ScaleFactor;
            Offset = persistentData.Offset;
            UpdateRanges(persistentData.StartValue, persistentData.EndValue);
            MaxAutoRange = persistentData.MaxAutoRange;
            MinAutoRange = persistentData.MinAutoRange;
            XAxisMaxRangeText = persistentData.XAxisMaxRangeText;
        }

        /// <summary>
        ///   Must be fed with new value data. Drives auto-range calculator to set color
        ///   and scale factor to its values.
        /// </summary>
        /// <param name="value">The value.</param>
        public void HandleNewValue(double value)
        {
            // Only GrowOnly widens the range from live values. The calculator's Bounds change then
            // reaches StartValue and EndValue through _autoRangeBoundsUpdater.
            if (RangeMode == RangeMode.GrowOnly)
            {
                _autoRangeCalculator.UpdateBounds(value);
            }
        }

        public void ResetGeneralSettings()
        {
            SetAllFromMetaData();
        }

        public void ResetAutoRangeLimits()
        {
            if (_signalMetaData.IsValid)
            {
                // Converts the metadata bounds into the current scale. Example: a bound of 100 at
                // metadata factor 1 with current factor 1000 gives 100000. The widest Min/Max
                // bounds win over the plain bounds when present.
                MinAutoRange = (_signalMetaData.MinLowerBound ?? _signalMetaData.LowerBound) * ScaleFactor /
                               _signalMetaData.ScaleFactor;
                MaxAutoRange = (_signalMetaData.MaxUpperBound ?? _signalMetaData.UpperBound) * ScaleFactor /
                               _signalMetaData.ScaleFactor;
            }
            else
            {
                MinAutoRange = null;
                MaxAutoRange = null;
            }
        }

        public void ResetGrowOnlyRange()
        {
            // Passing nulls empties the grown range, so it regrows from the next values.
            _autoRangeCalculator?.Reset(null, null);
        }

        public void HelpTipButtonPressed(object args)
        {
            if (!(args is HelpTipIconButton button))
                return;
            HelpTipService?.Show(button.HelptipId, button);
        }

        private void InitializeMetaData(ISignalMetaData signalMetaData)
        {
            // Detaches any earlier metadata source before attaching the new one, so a single
            // source drives updates.
            if (_signalMetaData != null)
                _signalMetaData.MetaDataChanged -= SignalMetaData_MetaDataChanged;
            _signalMetaData = signalMetaData;
            _signalMetaData.MetaDataChanged += SignalMetaData_MetaDataChanged;
            // Only an unmodified default configuration is filled from metadata, so saved settings
            // survive construction. Offset is not compared here.
            if (_data.Equals(new ScaleConfigurationData()))
            {
                SetAllFromMetaData();
            }
        }

        private void SignalMetaData_MetaDataChanged(object sender, EventArgs e)
        {
            SetAllFromMetaData();
        }

        private void SetAllFromMetaData()
        {
            if (!_signalMetaData.IsValid)
            {
                return;
            }

            // Suppresses rescaling while the factor and the bounds are replaced together.
            _settingAllMetaData = true;
            ScaleFactor = _signalMetaData.ScaleFactor;
            Offset = _signalMetaData.Offset;
            UnitText = _signalMetaData.UnitText;
            MinAutoRange = _signalMetaData.MinLowerBound ?? _signalMetaData.LowerBound;
            MaxAutoRange = _signalMetaData.MaxUpperBound ?? _signalMetaData.UpperBound;
            // Manual is chosen only when the signal is not auto-ranged and has both bounds.
            // Otherwise the automatic default for this axis type is used.
            RangeMode = !_signalMetaData.IsAutoRange && _signalMetaData.LowerBound != null &&
                        _signalMetaData.UpperBound != null
                ? RangeMode.Manual
                : DefaultAutoMode;
            SuggestedDecimals = _signalMetaData.SuggestedDecimals;
            // Runs after the mode change, so a switch to GrowAndShrink, which clears the range,
            // does not wipe these bounds.
            UpdateRanges(_signalMetaData.LowerBound, _signalMetaData.UpperBound);
            if (_signalMetaData.IsAutoRange)
            {
                _autoRangeCalculator.Reset(_signalMetaData.LowerBound, _signalMetaData.UpperBound);
            }

            _settingAllMetaData = false;
            // Raised only after every field is applied and the flag is cleared.
            SignalMetaDataApplied?.Invoke(this, EventArgs.Empty);
        }

        private void InitializeRangeViewModel()
        {
            RangeModeViewModel = new RadioBoxViewModel();
            // GrowAndShrink is offered only with an X axis, which matches the coercion in
            // InitializeFromInternal.
            if (SupportsGrowAndShrink)
            {
                RangeModeViewModel.Items.Add(CreateRangeModeItem(RangeMode.GrowAndShrink));
            }

            RangeModeViewModel.Items.Add(CreateRangeModeItem(RangeMode.GrowOnly));
            RangeModeViewModel.Items.Add(CreateRangeModeItem(RangeMode.Manual));
            RangeModeViewModel.SelectItemById(_data.RangeMode);
            RangeModeViewModel.PropertyChanged += RangeModeViewModel_PropertyChanged;
        }

        private void RangeModeViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reacts to any property change of the radio view model and re-reads the selected
            // item's id as the mode.
            RangeMode = (RangeMode) RangeModeViewModel.SelectedItem.ItemId;
            NotifyOfPropertyChange(nameof(CanResetAutoRange));
        }

        private void Scale(double scaleFactor)
        {
            UpdateRanges(StartValue, EndValue, scaleFactor);
            // Lifted multiplication keeps a null limit null.
            MinAutoRange = MinAutoRange * scaleFactor;
            MaxAutoRange = MaxAutoRange * scaleFactor;
            if (RangeMode == RangeMode.GrowOnly)
            {
                // A grown range in the old units is no longer meaningful, so it restarts empty.
                _autoRangeCalculator.Reset(null, null);
            }
        }

        private void InitializeFromInternal(ScaleConfigurationData data)
        {
            _data = data;
            // Coerces an unsupported stored mode to GrowOnly, so the radio view model can always
            // find the stored mode among its items.
            if (_data.RangeMode == RangeMode.GrowAndShrink && !SupportsGrowAndShrink)
            {
                _data.RangeMode = RangeMode.GrowOnly;
            }
        }

        private void InitAutoRangeCalculator()
        {
            _autoRangeCalculator =
                new AutoRangeCalculator(1, StartValue, EndValue)
                {
                    MinLowerBound = MinAutoRange,
                    MaxUpperBound = MaxAutoRange
                };
            // The calculator runs only in GrowOnly mode and otherwise starts suspended.
            if (RangeMode != RangeMode.GrowOnly)
            {
                _autoRangeCalculator.Suspend();
            }

            _autoRangeParameterUpdater = new PropertyChangedDistributor(this);
            _autoRangeParameterUpdater.Add(nameof(MinAutoRange),
                () => _autoRangeCalculator.MinLowerBound = MinAutoRange);
            _autoRangeParameterUpdater.Add(nameof(MaxAutoRange),
                () => _autoRangeCalculator.MaxUpperBound = MaxAutoRange);
            _autoRangeParameterUpdater.Add(nameof(RangeMode), HandleChangedRangeMode_AutoRangeCalc);
            _autoRangeBoundsUpdater = new PropertyChangedDistributor(_autoRangeCalculator);
            _autoRangeBoundsUpdater.Add(nameof(IAutoRangeCalculator.Bounds),
                () => UpdateRanges(_autoRangeCalculator.Bounds.Item1, _autoRangeCalculator.Bounds.Item2));
        }

        private void UpdateRanges(double? startValue, double? endValue, double scaleFactor = 1.0)
        {
            // Clearing both bounds first stops the ordering guards from rejecting the new pair.
            // Example: moving from 0–10 to 20–30 would otherwise drop StartValue = 20 because 20
            // exceeds the old end of 10.
            StartValue = null;
            EndValue = null;
            StartValue = startValue * scaleFactor;
            EndValue = endValue * scaleFactor;
        }

        private void HandleChangedRangeMode_AutoRangeCalc()
        {
            switch (RangeMode)
            {
                case RangeMode.GrowOnly:
                    // Entering GrowOnly starts an empty range, then resumes growth.
                    _autoRangeCalculator.Reset(null, null);
                    _autoRangeCalculator.Resume();
                    break;
                case RangeMode.GrowAndShrink:
                    _autoRangeCalculator.Suspend();
                    // GrowAndShrink leaves the range unset and suspends this calculator.
                    StartValue = null;
                    EndValue = null;
                    break;
                // Manual and NotSet keep the current bounds and only stop growth. Any other value
                // throws.
                case RangeMode.NotSet:
                case RangeMode.Manual:
                    _autoRangeCalculator.Suspend();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static RadioBoxItem CreateRangeModeItem(RangeMode rangeMode)
        {
            // Each mode passed here needs a DisplayAttribute, because its Name and Description are
            // read without a check.
            var attribute = EnumUtils.GetCustomAttribute<System.ComponentModel.DataAnnotations.DisplayAttribute>(
                rangeMode);
            return new RadioBoxItem(attribute.Name, rangeMode)
            {
                ToolTip = attribute.Description
            };
        }
    }
}
