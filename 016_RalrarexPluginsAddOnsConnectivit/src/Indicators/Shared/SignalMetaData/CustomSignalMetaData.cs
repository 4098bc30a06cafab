/*
 * Supplies a signal's lower and upper bounds, unit and auto-range flag from a range table attached
 * as RangeConfigMetaData. It picks the row that matches an IO-Link sensor's product and, when the
 * sensor has one, a selector variable. The constructor first resolves the table and subscribes to
 * the selector variable, then applies a row. Each later selector change applies a row again and
 * raises MetaDataChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
using Ralrarex.Common.Import.SignalRanges;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData
{
    /// <summary>
    ///     Provides meta data for signals with custom ranges.
    /// </summary>
    public class CustomSignalMetaData : SignalMetaDataBase
    {
        /// <summary>
        /// Sub-index variable whose current value chooses the range row; it stays null when the
        /// sensor has no matching selector, and then the first row is used.
        /// </summary>
        private ISensorVariable<ulong?> _mdcSourceVariable;
        private List<CustomRange> _ranges;
        private Common.Devices.ISensor _sensor;
        private string _sourceSelectorId;
        private int _sourceSelectorSubIndex;

        public CustomSignalMetaData(IObservableContentSource source)
        {
            // The && short-circuits, so no range is applied when the sensor or range configuration
            // is missing; IsValid is also false when no row matches the selector's current value.
            IsValid = InitializeSensorWithRanges(source) && TrySetCustomRange();
        }

        private bool InitializeSensorWithRanges(IObservableContentSource source)
        {
            // Only IO-Link sensors with an IoLinkSensorIdentity qualify, since the product id is
            // needed to pick product-specific ranges.
            if (source.GetSensor() is not Common.Devices.IoLink.IIoLinkSensor sensor
                || sensor.Identity is not Common.Devices.IoLink.IoLinkSensorIdentity ioLinkIdentity)
            {
                return false;
            }

            RangeConfigMetaData rangesMetaData = source.MetaData?.FirstOfType<RangeConfigMetaData>();

            if (rangesMetaData?.SignalConfig == null)
            {
                return false;
            }
            _sourceSelectorId = rangesMetaData.SelectorId;
            _sourceSelectorSubIndex = rangesMetaData.SelectorSubIndex;

            // A product entry whose id equals the sensor's product id overrides the
            // configuration's general ranges; if none matches, the general ranges are used.
            Product product = rangesMetaData.SignalConfig.Products.FirstOrDefault(p => p.ProductId == ioLinkIdentity.ProductId);

            _ranges = product?.Ranges ?? rangesMetaData.SignalConfig.Ranges;

            // The guard skips resubscribing for the same sensor instance; the unsubscribe detaches
            // the previous variable before a new one is attached.
            if (!ReferenceEquals(sensor, _sensor))
            {
                // Unregister current source variable changed evt
                _sensor = sensor;
                if (_mdcSourceVariable != null)
                {
                    _mdcSourceVariable.ValueChanged -= MdcSourceVariable_ValueChanged;
                }

                ISensorVariable<IEnumerable<ISensorVariable>> mdcVariable =
                    _sensor.Variables.FirstOrDefault(variable => variable.Id == _sourceSelectorId) as ISensorVariable<IEnumerable<ISensorVariable>>;

                // The selector is a record variable whose id equals SelectorId, and the source is
                // its child with id "<SelectorId>_SubIndex<n>", e.g. SelectorId "X" and sub-index
                // 3 give "X_SubIndex3"; only a ulong? child is subscribed.
                ISensorVariable subIndexVariable = mdcVariable?.Value.FirstOrDefault(variable =>
                    variable.Id == $"{_sourceSelectorId}_SubIndex{_sourceSelectorSubIndex}");

                if (subIndexVariable is ISensorVariable<ulong?> mdcSourceVariable)
                {
                    _mdcSourceVariable = mdcSourceVariable;
                    _mdcSourceVariable.ValueChanged += MdcSourceVariable_ValueChanged;
                }
            }

            return true;
        }

        private void MdcSourceVariable_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The return value is ignored here, so when the new selector value matches no row the
            // previously applied bounds stay and no change event is raised.
            TrySetCustomRange();
        }

        private bool TrySetCustomRange()
        {
            // With a selector, the row whose SelectorValue equals its current value is taken, e.g.
            // value 2 picks the row with SelectorValue 2; without a selector, the first row is
            // taken.
            CustomRange range = _mdcSourceVariable != null
                ? _ranges.FirstOrDefault(r => r.SelectorValue == _mdcSourceVariable.Value)
                : _ranges.FirstOrDefault();

            if (range == null)
            {
                return false;
            }

            SetIoddRange(range.Min, range.Max, range.UnitText, range.AutoRange);

            return true;
        }


        private void SetIoddRange(object min, object max, string unitText = null, bool ioddAutoRange = false)
        {
            LowerBound = min != null ? Convert.ToDouble(min) : (double?)null;
            UpperBound = max != null ? Convert.ToDouble(max) : (double?)null;
            UnitText = unitText;
            // Auto-range is forced when either bound is missing, e.g. min 0 and max null give
            // LowerBound 0, UpperBound null and IsAutoRange true.
            IsAutoRange = ioddAutoRange || LowerBound == null || UpperBound == null;

            OnMetaDataChanged();
        }
    }
}
