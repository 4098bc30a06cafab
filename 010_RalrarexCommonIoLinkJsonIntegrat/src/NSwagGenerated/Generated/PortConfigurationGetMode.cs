using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.Text.Json.Serialization;

namespace Ralrarex.Common.IoLink.JsonIntegration.NSwagGenerated.Generated
{
    [GeneratedCode("NJsonSchema", "13.17.0.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum PortConfigurationGetMode
    {
        [EnumMember(Value = @"DEACTIVATED")]
        DEACTIVATED = 0,

        [EnumMember(Value = @"IOLINK_MANUAL")]
        IOLINK_MANUAL = 1,

        [EnumMember(Value = @"IOLINK_AUTOSTART")]
        IOLINK_AUTOSTART = 2,

        [EnumMember(Value = @"DIGITAL_INPUT")]
        DIGITAL_INPUT = 3,

        [EnumMember(Value = @"DIGITAL_OUTPUT")]
        DIGITAL_OUTPUT = 4,

    }
}
