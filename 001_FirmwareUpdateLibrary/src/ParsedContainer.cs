/// <summary>
/// Raw pieces split from a container file: the leading magic bytes, the checksum from the header,
/// the metadata length, the still-masked metadata bytes and the remaining payload. Checksum can
/// only be set through the constructor.
/// </summary>
internal class ParsedContainer
{
    public byte[] Magic { get; set; }
    public uint Checksum { get; }
    public int MetaLength { get; set; }
    public byte[] Meta { get; set; }
    public byte[] Payload { get; set; }

    public ParsedContainer(byte[] magic, uint checksum, int metaLength, byte[] meta, byte[] payload)
    {
        Magic = magic;
        Checksum = checksum;
        MetaLength = metaLength;
        Meta = meta;
        Payload = payload;
    }
}
