using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.Text.Json.Serialization;

namespace Ralrarex.Common.IoLink.JsonIntegration.NSwagGenerated.Generated
{
    [GeneratedCode("NJsonSchema", "13.17.0.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum EventOrigin
    {
        [EnumMember(Value = @"ALL")]
        ALL = 0,

        [EnumMember(Value = @"GATEWAY")]
        GATEWAY = 1,

        [EnumMember(Value = @"MASTERS")]
        MASTERS = 2,

        [EnumMember(Value = @"PORTS")]
        PORTS = 3,

        [EnumMember(Value = @"DEVICES")]
        DEVICES = 4,

    }
}
