/*
 * Maps one entry of the SPN JSON array by key name through Json.NET attributes; every field is
 * kept as raw text and no conversion or validation happens here.
 */
using Newtonsoft.Json;

namespace Ralrarex.Common.J1939.Import.Spn;

public class SpnDescription
{
    /// <summary>
    ///     SPN_NAME
    /// </summary>
    [JsonProperty("SPN_NAME")]
    public string Name { get; set; }

    [JsonProperty("ACCESS_TYPE")] public string AccessType { get; set; }

    /// <summary>
    /// Numbers, access levels and limits stay strings, so callers parse them; a key absent from the
    /// JSON leaves its property null.
    /// </summary>
    [JsonProperty("SPN_NUMBER")] public string Number { get; set; }

    [JsonProperty("SPN_LEVEL_READ")] public string LevelRead { get; set; }

    [JsonProperty("SPN_LEVEL_WRITE")] public string LevelWrite { get; set; }

    [JsonProperty("SPN_LIMIT_LO")] public string LimitLow { get; set; }

    [JsonProperty("SPN_LIMIT_HI")] public string LimitHigh { get; set; }

    /// <summary>
    ///     Berechnung der Darstellling des realen Wert gemes den Signal am CAN Bus SPN_SCALING unt SPN_OFFSET.
    ///     Formel :x=Scaling * value + offset
    /// </summary>
    [JsonProperty("SPN_SCALING")]
    public string Scaling { get; set; }

    /// <summary>
    /// Offset pairs with Scaling in the formula above; both are still text at this point.
    /// </summary>
    [JsonProperty("SPN_OFFSET")]
    public string Offset { get; set; }

    [JsonProperty("SPN_DATA_TYPE")] public string DataType { get; set; }

    /// <summary>
    /// ValueList and ValueDescription are stored unsplit, whatever separator the file uses.
    /// </summary>
    [JsonProperty("SPN_VALUE_LIST")] public string ValueList { get; set; }

    [JsonProperty("SPN_FMT_STRING")] public string FormatString { get; set; }

    [JsonProperty("SPN_MEMORY_TYPE")] public string MemoryType { get; set; }

    [JsonProperty("SPN_DESCRIPTION")] public string Description { get; set; }

    [JsonProperty("SPN_DESCR_LONG")] public string DescriptionLong { get; set; }

    [JsonProperty("SPN_SET_VALUE")] public string SetValue { get; set; }

    [JsonProperty("SPN_VALUE_DESCRS")] public string ValueDescription { get; set; }
}
