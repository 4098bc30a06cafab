/*
 * Finds the Unit member whose name or description equals the text exactly and case-sensitively.
 * Members are checked in enum order, and the first match returns true. Null or empty text, or no
 * match, gives (false, Unit.None), while the text "None" gives (true, Unit.None).
 */
using System;
using System.Linq;

namespace Ralrarex.Common.Utils
{
    public static class UnitHelper
    {
        public static (bool, Unit) TryConvertStringToUnit(string unitToConvertString)
        {
            if (unitToConvertString.IsNullOrEmpty()) return (false, Unit.None);

            var unitTypes = Enum.GetValues(typeof(Unit)).OfType<Unit>();

            foreach (var unitType in unitTypes)
            {
                var unitTypeString = unitType.ToString();
                var unitTypeDescription = unitType.GetDescription();

                if (!unitToConvertString.Equals(unitTypeString) && !unitToConvertString.Equals(unitTypeDescription))
                    continue;

                return (true, unitType);
            }

            return (false, Unit.None);
        }
    }
}
