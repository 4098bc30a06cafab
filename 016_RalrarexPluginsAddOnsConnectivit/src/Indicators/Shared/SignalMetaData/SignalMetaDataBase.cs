/*
 * Holds the signal meta data properties shared by all providers, with protected setters;
 * subclasses fill them and then call OnMetaDataChanged to notify listeners.
 */
using System;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData
{
    /// <inheritdoc />
    public abstract class SignalMetaDataBase : ISignalMetaData
    {
        public event EventHandler MetaDataChanged;

        public bool IsValid { get; protected set; }

        public double? LowerBound { get; protected set; }

        public double? UpperBound { get; protected set; }

        public double? MinLowerBound { get; protected set; }

        public double? MaxUpperBound { get; protected set; }

        public double ScaleFactor
        {
            get => _scaleFactor;
            // Setting the factor keeps SuggestedDecimals in step, so subclasses need not compute
            // it.
            protected set
            {
                _scaleFactor = value;
                SuggestedDecimals = CalcSuggestedDecimals(_scaleFactor);
            }
        }

        public double Offset { get; protected set; }

        public string UnitText { get; protected set; }

        public bool IsAutoRange { get; protected set; }

        public int SuggestedDecimals { get; protected set; }

        protected void OnMetaDataChanged()
        {
            MetaDataChanged?.Invoke(this, EventArgs.Empty);
        }

        protected int CalcSuggestedDecimals(double scaleFactor)
        {
            // Factors of magnitude 1 or more need no decimals; smaller ones use the absolute value
            // of their order of magnitude as reported by GetOrderOfMagnitude.
            return Math.Abs(scaleFactor) < 1 ? Math.Abs(scaleFactor.GetOrderOfMagnitude()) : 0;
        }

        /// <summary>
        /// Starts at 1, which matches the default SuggestedDecimals of 0, because the initializer
        /// bypasses the setter.
        /// </summary>
        private double _scaleFactor = 1;
    }
}
