namespace Ralrarex.Common.Import.Sdl.Loader.V1;

using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
public enum options_y_axisMode
{
    
    @fixed,
    
    [System.Xml.Serialization.XmlEnumAttribute("min/max")]
    minmax,
    
    [System.Xml.Serialization.XmlEnumAttribute("3sigmax")]
    Item3sigmax,
}
