using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.Text.Json.Serialization;

namespace Ralrarex.Common.IoLink.JsonIntegration.NSwagGenerated.Generated
{
    [GeneratedCode("NJsonSchema", "13.17.0.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum PortConfigurationPostIqConfiguration
    {
        [EnumMember(Value = @"NOT_SUPPORTED")]
        NOT_SUPPORTED = 0,

        [EnumMember(Value = @"DIGITAL_INPUT")]
        DIGITAL_INPUT = 1,

        [EnumMember(Value = @"DIGITAL_OUTPUT")]
        DIGITAL_OUTPUT = 2,

        [EnumMember(Value = @"ANALOG_INPUT")]
        ANALOG_INPUT = 3,

        [EnumMember(Value = @"ANALOG_OUTPUT")]
        ANALOG_OUTPUT = 4,

        [EnumMember(Value = @"POWER_2")]
        POWER_2 = 5,

    }
}
