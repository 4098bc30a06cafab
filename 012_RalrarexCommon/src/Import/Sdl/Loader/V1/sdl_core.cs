namespace Ralrarex.Common.Import.Sdl.Loader.V1;

using System.Xml.Serialization;

/// <summary>
/// Root of a parsed SDL profile (the xsd-generated schema classes beside it): the parameters of
/// the device, which it reads and writes, and its monitoring values, which it only reads.
/// </summary>
[System.SerializableAttribute()]
[XmlRoot("sdl_core")]
public partial class sdl_core
{
    [XmlElement("param")]
    public type_param[] param { get; set; }

    [XmlElement("monitoring")]
    public type_param[] monitoring { get; set; }
}

/// <summary>
/// A data identifier of the device: its name (the variable's id), its number and its C type.
/// </summary>
[System.SerializableAttribute()]
public partial class type_param
{
    [XmlAttribute]
    public string name { get; set; }

    /// <summary>
    /// The data identifier, as a number (hexadecimal with "0x").
    /// </summary>
    [XmlAttribute]
    public string did { get; set; }

    [XmlAttribute]
    public ctype type { get; set; }
}
