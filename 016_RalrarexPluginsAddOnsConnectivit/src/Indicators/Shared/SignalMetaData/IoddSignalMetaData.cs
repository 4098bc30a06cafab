/*
 * Copies the unit, range and linear scaling from a content source's IODD-derived meta data into
 * the base properties once, at construction, and then raises MetaDataChanged.
 */
using System;
using System.Linq;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData
{
    /// <summary>
    ///     Provides meta data obtained from the IODD definitions of a device.
    /// </summary>
    public class IoddSignalMetaData : SignalMetaDataBase
    {
        public IoddSignalMetaData(IObservableContentSource source)
        {
            UnitMetaData unitMetaData = source.MetaData?.FirstOfType<UnitMetaData>();
            RangeMetaData rangeMetaData = source.MetaData?.FirstOfType<RangeMetaData>();
            ScalingMetaData scalingMetaData = source.MetaData?.FirstOfType<ScalingMetaData>();

            // With none of the three present, IsValid stays false and all properties keep their
            // defaults, so no change event is raised.
            if (unitMetaData == null && rangeMetaData == null && scalingMetaData == null)
            {
                return;
            }

            IsValid = true;

            UnitText = source.MetaData?.FirstOfType<UnitMetaData>()?.Unit.Abbreviation;
            LowerBound = rangeMetaData?.Range.Min != null ? Convert.ToDouble(rangeMetaData.Range.Min) : (double?)null;
            UpperBound = rangeMetaData?.Range.Max != null ? Convert.ToDouble(rangeMetaData.Range.Max) : (double?)null;
            // Auto-range applies unless both range limits are present, e.g. a range with only Min
            // leaves UpperBound null and IsAutoRange true.
            IsAutoRange = rangeMetaData == null || LowerBound == null || UpperBound == null;
            // Missing scaling falls back to factor 1 and offset 0; setting ScaleFactor also
            // recomputes SuggestedDecimals in the base class.
            ScaleFactor = scalingMetaData?.Scaling.Gradient != null
                ? Convert.ToDouble(scalingMetaData.Scaling.Gradient)
                : 1;
            Offset = scalingMetaData?.Scaling.Offset != null
                ? Convert.ToDouble(scalingMetaData.Scaling.Offset)
                : 0;

            OnMetaDataChanged();
        }
    }
}
