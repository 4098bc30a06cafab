/*
 * Presents a signal's value as a checkbox-style nullable boolean and writes user changes back to
 * the signal when it is writable. Source updates come in through OnSourceValueChanged, while user
 * edits reach OnWriteValue through the property-change distributor. The _updatingFromSource flag
 * keeps a value pushed by the source from being written straight back. Init runs through
 * WhenOnline after Activate and picks the write path from the output signal's type. A
 * nullable-bool signal makes the control three-state, and a plain bool signal makes it two-state.
 */
using System;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Signals;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared {
    public abstract class BooleanSignalIndicatorBase<TConfiguration> : IndicatorViewModel<object, TConfiguration>
        where TConfiguration : IIndicatorConfigurationViewModel {
        private readonly PropertyChangedDistributor _pcd;

        private bool _isReadOnly;

        private bool _isThreeState;

        /// <summary>
        /// True only while OnSourceValueChanged assigns Value, so the distributor's guard skips the
        /// write-back for that change.
        /// </summary>
        private bool _updatingFromSource;

        private bool? _value;

        /// <summary>
        /// Chosen in Init for the output signal's type; stays null when no writable bool or bool?
        /// output was found, so edits go nowhere.
        /// </summary>
        private Action _writeAction;

        protected BooleanSignalIndicatorBase(IndicatorConstructionParameters parameters) : base(parameters) {
            _pcd = new PropertyChangedDistributor(this);
            // Registers OnWriteValue for changes of Value, guarded so that only changes not caused
            // by the source trigger a write.
            _pcd.Add(nameof(Value), () => !_updatingFromSource, OnWriteValue);
        }

        public bool? Value {
            get => _value;
            set => Set(ref _value, value);
        }

        public bool IsThreeState {
            get => _isThreeState;
            set => Set(ref _isThreeState, value);
        }

        public bool IsReadOnly {
            get => _isReadOnly;
            set => Set(ref _isReadOnly, value);
        }

        public override void Dispose() {
            _pcd.Dispose();
            base.Dispose();
        }

        public override void Activate() {
            base.Activate();

            WhenOnline(Init);
        }

        protected override void OnSourceValueChanged(bool valueChanged) {
            if (!valueChanged) {
                return;
            }

            // The flag must be set before the assignment so the change notification raised inside
            // the setter sees it and does not echo the value back.
            _updatingFromSource = true;
            // Content that is not a boolean becomes null, shown as the indeterminate state.
            Value = Content as bool?;
            _updatingFromSource = false;
        }

        private void Init() {
            // Reset first, so a re-run of Init after reconnecting does not keep an earlier
            // three-state setting.
            IsThreeState = false;

            IsReadOnly = !IsWritable(out var signalPair);

            if (IsReadOnly) {
                return;
            }

            var outputSignal = signalPair.OutputSignal;

            // A bool? output is checked first because it can carry the null state; only if that
            // fails is a plain bool output tried.
            if (outputSignal is not IWritableSignal<bool?> threeStateSignal) {
                if (outputSignal is not IWritableSignal<bool> signal) {
                    return;
                }

                // A plain bool signal cannot hold null, so an indeterminate Value is written as
                // false.
                _writeAction = () => signal.Write(Value.GetValueOrDefault());
            } else {
                IsThreeState = true;
                _writeAction = () => threeStateSignal.Write(Value);
            }
        }

        private bool IsWritable(out SignalPair signalPair) {
            signalPair = null;

            // Writable only when the content source is a signal source whose Signal is a
            // SignalPair; any other source leaves the indicator read-only.
            if (!(TileContentSource is ISignalContentSource { Signal: SignalPair pair })) {
                return false;
            }

            signalPair = pair;

            return true;
        }

        private void OnWriteValue() {
            _writeAction?.Invoke();
        }
    }
}
