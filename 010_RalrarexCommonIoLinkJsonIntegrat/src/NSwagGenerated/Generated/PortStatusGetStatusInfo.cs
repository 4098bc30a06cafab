using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.Text.Json.Serialization;

namespace Ralrarex.Common.IoLink.JsonIntegration.NSwagGenerated.Generated
{
    [GeneratedCode("NJsonSchema", "13.17.0.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum PortStatusGetStatusInfo
    {
        [EnumMember(Value = @"COMMUNICATION_LOST")]
        COMMUNICATION_LOST = 0,

        [EnumMember(Value = @"DEACTIVATED")]
        DEACTIVATED = 1,

        [EnumMember(Value = @"INCORRECT_DEVICE")]
        INCORRECT_DEVICE = 2,

        [EnumMember(Value = @"DEVICE_STARTING")]
        DEVICE_STARTING = 3,

        [EnumMember(Value = @"DEVICE_ONLINE")]
        DEVICE_ONLINE = 4,

        [EnumMember(Value = @"DIGITAL_INPUT_C/Q")]
        DIGITAL_INPUT_C_Q = 5,

        [EnumMember(Value = @"DIGITAL_OUTPUT_C/Q")]
        DIGITAL_OUTPUT_C_Q = 6,

        [EnumMember(Value = @"NOT_AVAILABLE")]
        NOT_AVAILABLE = 7,

    }
}
