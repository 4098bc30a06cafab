/*
 * Displays a read-only numeric parameter as scaled, offset and formatted text, with a button that
 * copies that text. Values arrive through a subscription made in InitSourceValue once the
 * indicator is online. Each new value, and each change to scale factor, offset or decimals,
 * re-renders DisplayedValue through OnSourceValueChanged. Unit text, scale factor, offset and
 * decimals are registered as shared settings whose getters and setters go to the current common
 * configuration.
 */
using System;
using Ralrarex.Common.EventHandling;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter
{
    [Indicator(typeof(INumericReadOnlyIoddParameter), true)]
    [System.ComponentModel.DisplayName("Parameter indicator")]
    public class NumericReadOnlyIoddParameterIndicatorViewModel : IndicatorViewModel<object,NumericReadOnlyIoddParameterIndicatorConfigurationViewModel>, IHaveCopyValueToClipboardButton
    {
        private PropertyChangedDistributor _configUpdateTracker;
        private CopyValueToClipboardButtonViewModel _copyValueToClipboardButtonViewModel;
        private string _displayedValue;
        private IDisposable _subscription;

        public NumericReadOnlyIoddParameterIndicatorViewModel(IndicatorConstructionParameters parameters) : base(parameters)
        {
            // The lambdas read Configuration when they are called, so they follow a configuration
            // that is replaced later.
            SharedSettings.Register(ShareableSettings.UnitText, 
                () => Configuration.CommonConfiguration.UnitText, 
                value => Configuration.CommonConfiguration.UnitText = value);

            SharedSettings.Register(ShareableSettings.ScaleFactor,
                () => Configuration.CommonConfiguration.ScaleFactor,
                value => Configuration.CommonConfiguration.ScaleFactor = value);

            SharedSettings.Register(ShareableSettings.Offset,
                () => Configuration.CommonConfiguration.Offset,
                value => Configuration.CommonConfiguration.Offset = value);

            SharedSettings.Register(ShareableSettings.Decimals,
                () => Configuration.CommonConfiguration.Decimals,
                value => Configuration.CommonConfiguration.Decimals = value);

            // The button reads DisplayedValue when clicked, so it copies the text shown at that
            // moment.
            this.CopyValueToClipboardButtonViewModel = new CopyValueToClipboardButtonViewModel(parameters.Clipboard, () => DisplayedValue);
        }

        public string UnitText => Configuration.CommonConfiguration.UnitText;
  

        public string DisplayedValue
        {
            get => _displayedValue;
            set => this.Set(ref _displayedValue, value);
        }


        public CopyValueToClipboardButtonViewModel CopyValueToClipboardButtonViewModel
        {
            get => _copyValueToClipboardButtonViewModel;
            private set => this.Set(ref _copyValueToClipboardButtonViewModel, value);
        }

        public override void Activate()
        {
            base.Activate();
            // Subscribing waits until the indicator is online; because
            // InitSourceObservationOnActivate is false, observation is set up here instead.
            this.WhenOnline(InitSourceValue);
        }

        public override void Dispose()
        {
            // The subscription and the tracker are owned here and are released before the base
            // cleanup.
            this._subscription?.Dispose();
            this._configUpdateTracker?.Dispose();
            base.Dispose();
        }

        protected override bool InitSourceObservationOnActivate { get; } = false;

        protected override void OnSourceValueChanged(bool valueChanged)
        {
            // valueChanged is not read, so UpdateDisplayedValue can call this with false to
            // re-render after a configuration change.
            this.DisplayedValue = ValueHandler.HandleDoubleValueAndGetDisplayString(
                Content, 
                Configuration.CommonConfiguration.ScaleFactor, 
                Configuration.CommonConfiguration.Offset,
                this.StringFormat);
        }

        protected override void OnConfigurationChanged()
        {
            base.OnConfigurationChanged();
            this._configUpdateTracker?.Dispose();
            this._configUpdateTracker = new PropertyChangedDistributor(this.Configuration.CommonConfiguration);
            // A Decimals change updates the format and then re-renders, Offset and ScaleFactor
            // changes only re-render, and a UnitText change only raises the UnitText notification.
            this._configUpdateTracker.Add(nameof(NumericReadOnlyIoddParameterIndicatorCommonConfigurationViewModel.Decimals), UpdateStringFormat);
            this._configUpdateTracker.Add(nameof(NumericReadOnlyIoddParameterIndicatorCommonConfigurationViewModel.Offset), UpdateDisplayedValue);
            this._configUpdateTracker.Add(nameof(NumericReadOnlyIoddParameterIndicatorCommonConfigurationViewModel.ScaleFactor), UpdateDisplayedValue);
            this._configUpdateTracker.Add(nameof(NumericReadOnlyIoddParameterIndicatorCommonConfigurationViewModel.UnitText), () => this.NotifyOfPropertyChange(nameof(this.UnitText)));
            // Applies the new configuration's decimals and redraws right away instead of waiting
            // for a change.
            UpdateStringFormat();
        }

        private void UpdateDisplayedValue()
        {
            this.OnSourceValueChanged(false);
        }

        private void UpdateStringFormat()
        {
            this.StringFormat = GetNumericValueStringFormat(Configuration.CommonConfiguration.Decimals);
            this.UpdateDisplayedValue();
        }

        private void InitSourceValue()
        {
            if (!(this.TileContentSource is IObservableContentSource source))
            {
                return;
            }

            // Drops any earlier subscription so that repeated activation does not observe the
            // source twice.
            this._subscription?.Dispose();

            var observable = source.GetObservable<object>();
            // Takes the current value before subscribing so that the present value is not missed;
            // it is null when GetCurrent returns null.
            this.Content = observable.GetCurrent()?.Value;
            this._subscription = observable.Subscribe(this);
        }

    }
}
