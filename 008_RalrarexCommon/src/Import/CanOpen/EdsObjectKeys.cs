/*
 * Key names inside an object or sub-object section of an EDS or DCF file, matching IEdsObject
 * properties.
 */
namespace Ralrarex.Common.Import.CanOpen;

public static class EdsObjectKeys
{
    public const string ParameterName = "ParameterName";
    public const string DataType = "DataType";
    public const string ObjectType = "ObjectType";
    public const string AccessType = "AccessType";
    public const string PdoMapping = "PDOMapping";
    public const string LowLimit = "LowLimit";
    public const string HighLimit = "HighLimit";
    public const string DefaultValue = "DefaultValue";
    public const string ParameterValue = "ParameterValue";
    public const string ObjFlags = "ObjFlags";
    public const string SubNumber = "SubNumber";
    /// <summary>
    /// Unlike the other entries this is not a key name; it is a token that can appear inside
    /// values.
    /// </summary>
    public const string NodeId = "$NODEID";
}
