/*
 * Reports whether a signal carries substitute-value metadata with at least one value. A null
 * signal throws, while missing metadata or an empty value list gives false.
 */
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using System;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils
{
    public static class SignalExtensions
    {
        public static bool HasSubstituteValues(this ISignal signal)
        {
            if (signal == null)
            {
                throw new ArgumentNullException(nameof(signal));
            }
            var substituteValuesMetaData = signal.MetaData.FirstOfType<SubstituteValuesMetaData>();
            if (substituteValuesMetaData == null)
            {
                return false;
            }

            return substituteValuesMetaData.Values.Any();
        }
    }
}
