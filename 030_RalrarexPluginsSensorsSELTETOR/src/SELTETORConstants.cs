/*
 * Maps three sentinel reading values to their display text; the property builds a new dictionary
 * on every read.
 */
namespace Ralrarex.Plugins.Sensors.SELTETOR;

using System.Collections.Generic;

public static class SELTETORConstants
{
    #region fields

    public static Dictionary<double, string> InvalidValues => new()
    {
        { -21001, "Out of Range (-)" },
        { 21001, "Out of Range (+)" },
        { 21100, "No Data" }
    };

    #endregion
}
