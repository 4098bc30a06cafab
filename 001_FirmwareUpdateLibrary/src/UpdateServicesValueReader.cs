/*
 * Reads device identity values through IUpdateServices and converts the raw identifier bytes into
 * values for condition checks. Each method issues one ReadIdentifier call with the same first
 * argument and a per-value second argument, then decodes the result. Numbers are read via the
 * BigEndianConverter from offset 0, the compatibility version is taken from the first byte alone,
 * and text values are decoded as ASCII.
 */
using System.Text;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.ConditionHandling;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess;
using Lorsavo.Sdl.SdlClientLibrary.Utils;

internal class UpdateServicesValueReader : IConditionValueReader
{
    /// <summary>
    /// Every read passes this same first argument to ReadIdentifier; only the second argument
    /// selects which value comes back.
    /// </summary>
    private const int IdentifierIndex = 1;
    private readonly IUpdateServices _updateServices;
    private readonly IBitConverter _bitConverter = new BigEndianConverter();

    public UpdateServicesValueReader(IUpdateServices updateServices)
    {
        _updateServices = updateServices;
    }

    public int ReadProductId()
    {
        var data = _updateServices.ReadIdentifier(IdentifierIndex, (ushort)ConstantLookup.bn(19));
        // The 16-bit result widens to int, so the returned value stays within 0 to 65535.
        return _bitConverter.ToUInt16(data, 0);
    }

    public int ReadProductVariant()
    {
        var data = _updateServices.ReadIdentifier(IdentifierIndex, (ushort)ConstantLookup.bn(21));
        return _bitConverter.ToUInt16(data, 0);
    }

    public uint ReadProductMajorVersion()
    {
        var data = _updateServices.ReadIdentifier(IdentifierIndex, (ushort)ConstantLookup.bn(4));
        return _bitConverter.ToUInt32(data, 0);
    }

    public uint ReadUpdateCompatibilityVersion()
    {
        // Only the first byte is used, so the result ranges from 0 to 255 whatever the length of
        // the returned data.
        return _updateServices.ReadIdentifier(IdentifierIndex, (ushort)ConstantLookup.bn(76))[0];
    }

    public string ReadSapNumber()
    {
        var data = _updateServices.ReadIdentifier(IdentifierIndex, (ushort)ConstantLookup.bn(22));
        // Every returned byte is decoded, so any padding bytes in the identifier become part of
        // the string.
        return Encoding.ASCII.GetString(data);
    }

    public string ReadProducedSoftwareVersion()
    {
        var data = _updateServices.ReadIdentifier(IdentifierIndex, (ushort)ConstantLookup.bn(77));
        return Encoding.ASCII.GetString(data);
    }
}
