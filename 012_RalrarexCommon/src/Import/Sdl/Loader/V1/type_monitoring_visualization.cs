namespace Ralrarex.Common.Import.Sdl.Loader.V1;

using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
public enum type_monitoring_visualization
{
    
    linechart,
    
    gauge,
    
    textual,
    
    acceleration_xy,
    
    acceleration_xyz,
    
    position_st,
    
    position_mt_st,
    
    speed,
}
