/*
 * Holds the persisted scale settings of an indicator, with value equality over every field except
 * Offset. That equality lets the view model tell an untouched default configuration from a saved
 * one.
 */
using System;
using Ralrarex.Common.Persistance;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    public class ScaleConfigurationData : PersistentData
    {
        public const string DefaultXAxisMaxRangeText = "00:30";

        public double? EndValue;
        public double? MaxAutoRange;
        public double? MinAutoRange;
        public RangeMode RangeMode;
        public double Offset;
        public double ScaleFactor = 1.0;
        public double? StartValue;
        public string UnitText;
        public string XAxisMaxRangeText = DefaultXAxisMaxRangeText;

        /// <summary>
        /// Anything that is not a ScaleConfigurationData, including null, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is ScaleConfigurationData other))
            {
                return false;
            }

            return Equals(other);
        }

        /// <summary>
        /// Hashes the same eight fields the typed Equals compares, so equal objects hash alike.
        /// Offset is left out of both.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(
                EndValue,
                MaxAutoRange,
                MinAutoRange,
                (int) RangeMode,
                ScaleFactor,
                StartValue,
                UnitText,
                XAxisMaxRangeText
            );
        }

        /// <summary>
        /// Nullable.Equals treats two nulls as equal, so two fresh defaults compare equal.
        /// </summary>
        protected bool Equals(ScaleConfigurationData other)
        {
            return Nullable.Equals(EndValue, other.EndValue)
                   && Nullable.Equals(MaxAutoRange, other.MaxAutoRange)
                   && Nullable.Equals(MinAutoRange, other.MinAutoRange)
                   && RangeMode == other.RangeMode
                   && ScaleFactor.Equals(other.ScaleFactor)
                   && Nullable.Equals(StartValue, other.StartValue)
                   && UnitText == other.UnitText
                   && XAxisMaxRangeText == other.XAxisMaxRangeText;
        }
    }
}
