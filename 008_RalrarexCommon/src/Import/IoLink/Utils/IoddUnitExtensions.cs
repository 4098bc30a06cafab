/*
 * Converts an IODD unit into a CustomUnit with null, factor argument 1, and the unit's
 * abbreviation and text.
 */
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Import.IoLink.Utils;

public static class IoddUnitExtensions
{
    public static IUnit ToUnit(this IoddUnit ioddUnit)
    {
        return new CustomUnit(null, 1, ioddUnit.Abbreviation, ioddUnit.Text);
    }
}
