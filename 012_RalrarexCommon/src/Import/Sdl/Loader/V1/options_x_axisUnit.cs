namespace Ralrarex.Common.Import.Sdl.Loader.V1;

using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
public enum options_x_axisUnit
{
    
    km,
    
    m,
    
    cm,
    
    mm,
    
    ms,
    
    µm,
    
    [System.Xml.Serialization.XmlEnumAttribute("km^2")]
    km2,
    
    [System.Xml.Serialization.XmlEnumAttribute("m^2")]
    m2,
    
    [System.Xml.Serialization.XmlEnumAttribute("cm^2")]
    cm2,
    
    g,
    
    kg,
    
    [System.Xml.Serialization.XmlEnumAttribute("km/h")]
    kmh,
    
    [System.Xml.Serialization.XmlEnumAttribute("m/s")]
    ms1,
    
    [System.Xml.Serialization.XmlEnumAttribute("°C")]
    C,
    
    s,
    
    µs,
    
    A,
    
    K,
    
    mol,
    
    cd,
    
    rad,
    
    Hz,
    
    N,
    
    Pa,
    
    J,
    
    W,
    
    [System.Xml.Serialization.XmlEnumAttribute("C")]
    C1,
    
    V,
    
    F,
    
    Ω,
    
    S,
    
    Wb,
    
    T,
    
    H,
    
    lm,
    
    lx,
    
    Bq,
    
    Gy,
    
    Sv,
    
    kat,
    
    [System.Xml.Serialization.XmlEnumAttribute("r/min")]
    rmin,
    
    [System.Xml.Serialization.XmlEnumAttribute("°")]
    Item,
    
    PPR,
}
