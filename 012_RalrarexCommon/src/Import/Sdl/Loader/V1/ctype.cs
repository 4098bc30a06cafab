namespace Ralrarex.Common.Import.Sdl.Loader.V1;

using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
public enum ctype
{
    
    @bool,
    
    int8,
    
    int16,
    
    int32,
    
    int64,
    
    uint8,
    
    uint16,
    
    uint32,
    
    uint64,
    
    vint8,
    
    vint16,
    
    vint32,
    
    vuint8,
    
    vuint16,
    
    vuint32,
    
    @string,
    
    float32,
    
    float64,
    
    byteArray,
}
