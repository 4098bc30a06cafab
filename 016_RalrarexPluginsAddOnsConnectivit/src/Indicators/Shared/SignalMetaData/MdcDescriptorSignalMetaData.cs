/*
 * Derives a signal's unit, scale factor and bounds from an IO-Link device's MDC descriptor record.
 * Its sub-indices 1 to 4 hold the lower limit, the upper limit, a unit code and a power-of-ten
 * scale exponent. The constructor finds the record and its four sub-index variables, reads the
 * record once and computes the values. It then subscribes to each sub-index variable and asks the
 * sync engine to refresh the record every five seconds. Any sub-index change recomputes everything
 * and raises MetaDataChanged, and Dispose stops the refresh and detaches the handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.Logging;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData
{
    /// <summary>
    ///     Provides meta data obtained from the MDC Descriptor of a device.
    /// </summary>
    public class MdcDescriptorSignalMetaData : SignalMetaDataBase, IDisposable
    {
        private const ushort MdcLowerLimitSubIndex = 1;
        private const ushort MdcUpperLimitSubIndex = 2;
        private const ushort MdcUnitCodeSubIndex = 3;
        private const ushort MdcScaleSubIndex = 4;

        private static readonly ILogger Logger = Logger<MdcDescriptorSignalMetaData>.Create();
        private readonly IIoddStandardUnits _ioddStandardUnits;

        private readonly ISignalContentSource _signalSource;
        private readonly IUpdateToken _updateToken;

        /// <summary>
        /// The limits are held untyped because the device may expose them as long? or float?;
        /// GetLimitScaled handles both.
        /// </summary>
        private ISensorVariable _lowerLimitVariable;
        /// <summary>
        /// Record at sub-index 0; it is the variable read at construction and refreshed cyclically.
        /// </summary>
        private ISensorVariable<IEnumerable<ISensorVariable>> _mdcDescriptorVariable;
        private ISensorVariable<long?> _scaleVariable;

        private ISensorVariable<ulong?> _unitCodeVariable;

        private ISensorVariable _upperLimitVariable;

        public MdcDescriptorSignalMetaData(IVariableSyncEngine syncEngine, [NotNull] ISignalContentSource signalSource,
            [NotNull] IIoddStandardUnits ioddStandardUnits)
        {
            _signalSource = signalSource;
            _ioddStandardUnits = ioddStandardUnits;

            // All later steps depend on the five variables found here; when any is missing,
            // nothing is read or subscribed and _updateToken stays null.
            IsValid = TryGetMdcDescriptor(_signalSource);

            if (IsValid)
            {
                // The record is read before UpdateValues so the first computed values reflect the
                // device, and handlers are attached only after that first computation.
                ReadVariables();
                UpdateValues();
                SubscribeToVariableChanges();
                _updateToken = syncEngine.StartCyclicUpdate(_mdcDescriptorVariable, TimeSpan.FromSeconds(5));
            }
        }

        public void Dispose()
        {
            // The IsValid guard is needed because _updateToken and the variables are only set when
            // the constructor found every variable.
            if (IsValid)
            {
                _updateToken.StopCyclicUpdate();
                UnsubscribeFromVariableChanges();
            }
        }

        private bool TryGetMdcDescriptor(ISignalContentSource signalSource)
        {
            // Both the MDC descriptor index meta data and an IO-Link sensor are required, and
            // GetMdcDescriptorIndex may still return no index.
            if (!signalSource.HasMetaData<MdcDescriptorIndexMetaData>()
                || signalSource.GetSensor() is not IIoLinkSensor sensor)
            {
                return false;
            }

            int? mdcIndex = signalSource.GetMdcDescriptorIndex();

            if (!mdcIndex.HasValue)
            {
                return false;
            }

            _mdcDescriptorVariable = sensor.GetVariable<ISensorVariable<IEnumerable<ISensorVariable>>>(mdcIndex.Value, 0);

            if (_mdcDescriptorVariable == null)
            {
                return false;
            }

            // Evaluation stops at the first missing sub-index, so a single missing variable makes
            // the whole meta data invalid. The lower and upper limits resolve to the untyped
            // overload, while unit code and scale use the generic one with T inferred as ulong?
            // and long?.
            return
                TryGetVariable(sensor, mdcIndex.Value, MdcLowerLimitSubIndex, out _lowerLimitVariable)
                && TryGetVariable(sensor, mdcIndex.Value, MdcUpperLimitSubIndex, out _upperLimitVariable)
                && TryGetVariable(sensor, mdcIndex.Value, MdcUnitCodeSubIndex, out _unitCodeVariable)
                && TryGetVariable(sensor, mdcIndex.Value, MdcScaleSubIndex, out _scaleVariable);
        }

        /// <summary>
        /// Typed lookup for sub-indices whose value type is fixed; a null result is logged as a
        /// warning and reported as false.
        /// </summary>
        private bool TryGetVariable<T>(ISensor sensor, int mdcDescriptorIndex, ushort subIndex,
            out ISensorVariable<T> variable)
        {
            variable = sensor.GetVariable<ISensorVariable<T>>(mdcDescriptorIndex, subIndex);

            if (variable == null)
            {
                // Not an error here, because some subindices may be missing.
                Logger.Warning($"Couldn't get MDC Descriptor variable of type {typeof(T)} for index {mdcDescriptorIndex}.{subIndex}");
            }

            return variable != null;
        }

        private bool TryGetVariable(ISensor sensor, int mdcDescriptorIndex, ushort subIndex,
            out ISensorVariable variable)
        {
            variable = sensor.GetVariable<ISensorVariable>(mdcDescriptorIndex, subIndex);

            if (variable == null)
            {
                // Not an error here, because some subindices may be missing.
                Logger.Warning($"Couldn't get MDC Descriptor variable for index {mdcDescriptorIndex}.{subIndex}");
            }

            return variable != null;
        }

        private void UpdateValues()
        {
            UnitText = GetStandardUnitAbbreviation(_unitCodeVariable);
            // ScaleFactor is set before the limits because GetLimitScaled multiplies by it; an
            // exponent of -2 gives 10^-2 = 0.01, and a missing exponent gives 10^0 = 1.
            ScaleFactor = Math.Pow(10, (int)_scaleVariable.Value.GetValueOrDefault());
            // E.g. a raw lower limit of 1234 with factor 0.01 becomes 12.34.
            LowerBound = GetLimitScaled(_lowerLimitVariable);
            UpperBound = GetLimitScaled(_upperLimitVariable);
            // A detected counter signal switches to auto-range, and its limits are then copied to
            // MinLowerBound and MaxUpperBound, which are otherwise left untouched.
            IsAutoRange = IsCounterSignalSelected(UpperBound, LowerBound, ScaleFactor);

            if (IsAutoRange)
            {
                MinLowerBound = LowerBound;
                MaxUpperBound = UpperBound;
            }

            OnMetaDataChanged();
        }

        private double? GetLimitScaled(ISensorVariable variable)
        {
            switch (variable)
            {
                case ISensorVariable<long?> longVariable:
                {
                    double? value = longVariable.Value;
                    double scale = ScaleFactor;

                    return value != null ? value * scale : default(double?);
                }

                case ISensorVariable<float?> floatVariable:
                {
                    double? value = floatVariable.Value;
                    double scale = ScaleFactor;

                    return value != null ? value * scale : default(double?);
                }

                // Limits of any type other than long? or float? give null, as do limits with no
                // value.
                default:
                    return null;
            }
        }

        private bool IsCounterSignalSelected(double? upperBound, double? lowerBound, double scaleFactor)
        {
            // Bit length and signedness come from the signal's own meta data; without either of
            // them, or without both limits, detection is not attempted.
            int? bitLength = _signalSource.MetaData.FirstOfType<BitLengthMetaData>()?.BitLength;
            bool? isSigned = _signalSource.MetaData.FirstOfType<IntegerTypeMetaData>()?.IsSigned;

            if (bitLength == null || isSigned == null || upperBound == null || lowerBound == null)
            {
                return false;
            }

            // Only possible to detect when lowerBound and scaleFactor are at their default value.
            if (lowerBound != 0 || !scaleFactor.Equals(1.0))
            {
                return false;
            }

            // A counter shows as an upper limit equal to the maximum of its integer width. Lengths
            // 16 to 31 compare with the 16-bit maximum, 32 to 63 with the 32-bit one and exactly
            // 64 with the 64-bit one, and other lengths never match. E.g. an unsigned 16-bit
            // signal with lower 0, factor 1 and upper 65535 is a counter.
            switch (bitLength)
            {
                case >= 16 and < 32:
                    return isSigned.Value ? upperBound.Value.Equals(short.MaxValue) : upperBound.Value.Equals(ushort.MaxValue);
                case >= 32 and < 64:
                    return isSigned.Value ? upperBound.Value.Equals(int.MaxValue) : upperBound.Value.Equals(uint.MaxValue);
                case 64:
                    return isSigned.Value ? upperBound.Value.Equals(long.MaxValue) : upperBound.Value.Equals(ulong.MaxValue);
                default:
                    return false;
            }
        }

        private string GetStandardUnitAbbreviation(ISensorVariable<ulong?> variable)
        {
            // The unit code is looked up by its decimal text among the IODD standard units; an
            // unknown code yields a null UnitText.
            return _ioddStandardUnits.GetUnit(variable.Value.ToString())?.Abbreviation;
        }

        private void ReadVariables()
        {
            try
            {
                // We only need the MDC Descriptor at index 0 because it contains the data for all sub-index variables.
                _mdcDescriptorVariable.ReadFromDevice();
            }
            catch (Exception ex)
            {
                // A failed read is only logged, and the constructor then computes values from
                // whatever the sub-index variables already hold.
                Logger.Warning(ex, $"Error reading variable {_mdcDescriptorVariable.Id}");
            }
        }

        private void SubscribeToVariableChanges()
        {
            // All four sub-index variables share one handler, and UnsubscribeFromVariableChanges
            // must detach exactly the same set.
            _lowerLimitVariable.ValueChanged += Variable_ValueChanged;
            _upperLimitVariable.ValueChanged += Variable_ValueChanged;
            _unitCodeVariable.ValueChanged += Variable_ValueChanged;
            _scaleVariable.ValueChanged += Variable_ValueChanged;
        }

        private void UnsubscribeFromVariableChanges()
        {
            _lowerLimitVariable.ValueChanged -= Variable_ValueChanged;
            _upperLimitVariable.ValueChanged -= Variable_ValueChanged;
            _unitCodeVariable.ValueChanged -= Variable_ValueChanged;
            _scaleVariable.ValueChanged -= Variable_ValueChanged;
        }

        private void Variable_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Any single change recomputes every value because the limits depend on the scale
            // factor.
            UpdateValues();
        }
    }
}
