/*
 * Validates numeric input for one of a pair of linked limit boxes, where allowed values lie in
 * -6000..-2 or 2..6000 and the band between -2 and 2 is left out. Linking to a neighbouring lower
 * or upper box subscribes to its PropertyChanged event, so every change there reruns
 * UpdatedValidator. UpdatedValidator asks BuildLimiter for raw ranges that depend on the
 * neighbour's InternalValue, scales them by the inherited factors and stores the result as
 * _inputValidator.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.SensorPlugin.UserControls.Validator;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Plugins.Sensors.HOGxxx.GroupComponents
{
    public class HogManualSyncLinkedTextBoxViewModel : ManualSyncLinkedTextBoxViewModel
    {
        /// <summary>
        /// Base ranges in unscaled units; BuildLimiter either returns these instances or builds new
        /// ranges from their bounds.
        /// </summary>
        private readonly NumericLimiter _baseLowerLimiter = new NumericLimiter(-6000, -2);
        private readonly NumericLimiter _baseUpperLimiter = new NumericLimiter(2, 6000);

        /// <summary>
        /// At most one of these is set at a time, because each Link method clears the other one;
        /// Dispose disposes whichever is set.
        /// </summary>
        private ManualSyncLinkedTextBoxViewModel _lowerLinkedLimitBox;
        private ManualSyncLinkedTextBoxViewModel _upperLinkedLimitBox;

        public HogManualSyncLinkedTextBoxViewModel(
            INumericParameter parameter,
            IDisplayFormatHandler<float?> displayFormatHandler = null)
            : base(parameter, displayFormatHandler)
        {
        }

        /// <summary>
        /// Unsubscribes before disposing so the linked box no longer calls back into this instance;
        /// the base class is disposed last.
        /// </summary>
        public override void Dispose()
        {
            if (_lowerLinkedLimitBox != null)
            {
                _lowerLinkedLimitBox.PropertyChanged -= LimiterBoxValueChanged;
                _lowerLinkedLimitBox.Dispose();
            }
            if (_upperLinkedLimitBox != null)
            {
                _upperLinkedLimitBox.PropertyChanged -= LimiterBoxValueChanged;
                _upperLinkedLimitBox.Dispose();
            }

            base.Dispose();
        }

        /// <summary>
        /// Makes this box's allowed range end at the given box's value. A null argument is ignored
        /// and keeps any existing link. The old subscription is removed before the new one is added
        /// so the handler is not attached twice, and the validator is rebuilt at once.
        /// </summary>
        public void LinkWithUpperLimitBox(ManualSyncLinkedTextBoxViewModel linkBox)
        {
            if (linkBox == null)
            {
                return;
            }

            if (_lowerLinkedLimitBox != null)
            {
                _lowerLinkedLimitBox.PropertyChanged -= LimiterBoxValueChanged;
                _lowerLinkedLimitBox = null;
            }
            if (_upperLinkedLimitBox != null)
            {
                _upperLinkedLimitBox.PropertyChanged -= LimiterBoxValueChanged;
            }

            _upperLinkedLimitBox = linkBox;
            _upperLinkedLimitBox.PropertyChanged += LimiterBoxValueChanged;
            UpdatedValidator();
        }

        /// <summary>
        /// Mirror of LinkWithUpperLimitBox: clears the upper link and bounds this box from below by
        /// the given box's value.
        /// </summary>
        public void LinkWithLowerLimitBox(ManualSyncLinkedTextBoxViewModel linkBox)
        {
            if (linkBox == null)
            {
                return;
            }

            if (_upperLinkedLimitBox != null)
            {
                _upperLinkedLimitBox.PropertyChanged -= LimiterBoxValueChanged;
                _upperLinkedLimitBox = null;
            }

            if (_lowerLinkedLimitBox != null)
            {
                _lowerLinkedLimitBox.PropertyChanged -= LimiterBoxValueChanged;
            }

            _lowerLinkedLimitBox = linkBox;
            _lowerLinkedLimitBox.PropertyChanged += LimiterBoxValueChanged;
            UpdatedValidator();
        }

        protected override void UpdatedValidator()
        {
            INumericLimiter modifiedLimiter;
            // The product of both inherited factors scales the unscaled limits; a negative product
            // flips the order of the ends, which the swaps below undo.
            var factor = _factor * _additionalLimitFactor;

            var localLimiter = BuildLimiter();

            if (localLimiter is NumericMultiLimiter localMultiLimiter)
            {
                var typedLimiters = new List<NumericLimiter>();
                foreach (var limiter in localMultiLimiter.LimiterList)
                {
                    // Example: with factor 0.5 the range 2..6000 becomes 1..3000; with factor -1
                    // it gives min -2 and max -6000, stored as -6000..-2. Bounds are rounded to
                    // two decimals.
                    var minValue = Math.Round(limiter.Min * factor, 2);
                    var maxValue = Math.Round(limiter.Max * factor, 2);
                    if (minValue < maxValue)
                    {
                        typedLimiters.Add(new NumericLimiter(minValue, maxValue));
                    }
                    else
                    {
                        typedLimiters.Add(new NumericLimiter(maxValue, minValue));
                    }
                }
                modifiedLimiter = new NumericMultiLimiter(typedLimiters);
            }
            else
            {
                var minValue = Math.Round(localLimiter.Min * factor, 2);
                var maxValue = Math.Round(localLimiter.Max * factor, 2);
                if (minValue < maxValue)
                {
                    modifiedLimiter = new NumericLimiter(minValue, maxValue);
                }
                else
                {
                    modifiedLimiter = new NumericLimiter(maxValue, minValue);
                }
            }

            // The validator is replaced on every call; nothing is kept from the previous limiter.
            _inputValidator = new NumericInputValidator(modifiedLimiter, false);
        }

        private void LimiterBoxValueChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdatedValidator();
        }

        /// <summary>
        /// Returns unscaled allowed ranges. The lower link is checked first, though the Link
        /// methods ensure only one link is set.
        /// </summary>
        private INumericLimiter BuildLimiter()
        {
            if (_lowerLinkedLimitBox != null)
            {
                var lowerLimit = _lowerLinkedLimitBox.InternalValue;

                // A positive lower neighbour leaves a single range from its value up to 6000.
                if (lowerLimit > 0)
                {
                    return new NumericLimiter(lowerLimit, _baseUpperLimiter.Max);
                }

                // Otherwise the neighbour's value starts a negative range ending at -2 and the
                // whole positive range stays allowed; for example -100 gives -100..-2 plus
                // 2..6000.
                var remoteLimiter = new NumericLimiter(lowerLimit, _baseLowerLimiter.Max);

                return new NumericMultiLimiter(new List<NumericLimiter>()
                {
                    _baseUpperLimiter,
                    remoteLimiter,
                });
            }

            if (_upperLinkedLimitBox != null)
            {
                var upperLimit = _upperLinkedLimitBox.InternalValue;
                // A negative upper neighbour leaves a single range from -6000 up to its value.
                if (upperLimit < 0)
                {
                    return new NumericLimiter(_baseLowerLimiter.Min, upperLimit);
                }

                // Otherwise all negative values stay allowed and the positive range ends at the
                // neighbour's value, for example 500 gives -6000..-2 plus 2..500.
                var remoteLimiter = new NumericLimiter(_baseUpperLimiter.Min, upperLimit);
                return new NumericMultiLimiter(new List<NumericLimiter>()
                {
                    _baseLowerLimiter,
                    remoteLimiter,
                });
            }

            // With no link both base ranges apply.
            return new NumericMultiLimiter(new List<NumericLimiter>()
            {
                _baseUpperLimiter,
                _baseLowerLimiter,
            });
        }
    }
}
