namespace Ralrarex.Common.Import.Sdl.Loader.V1;

using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
public enum type_param_visualization
{
    lineedit,

    slider,

    textslider,

    dropdown,

    multiselect,

    button,

    toggle,
}
