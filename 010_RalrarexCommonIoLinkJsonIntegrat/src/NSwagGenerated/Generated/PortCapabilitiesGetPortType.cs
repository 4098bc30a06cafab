using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.Text.Json.Serialization;

namespace Ralrarex.Common.IoLink.JsonIntegration.NSwagGenerated.Generated
{
    [GeneratedCode("NJsonSchema", "13.17.0.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum PortCapabilitiesGetPortType
    {
        [EnumMember(Value = @"CLASS_A")]
        CLASS_A = 0,

        [EnumMember(Value = @"CLASS_B")]
        CLASS_B = 1,

        [EnumMember(Value = @"CLASS_A_WITH_PORT_POWER_OFF_ON")]
        CLASS_A_WITH_PORT_POWER_OFF_ON = 2,

        [EnumMember(Value = @"FAILSAFE_PORT_A_WITHOUT_SAFETY_DIGITAL_INPUTS")]
        FAILSAFE_PORT_A_WITHOUT_SAFETY_DIGITAL_INPUTS = 3,

        [EnumMember(Value = @"FAILSAFE_PORT_A_WITH_SAFETY_DIGITAL_INPUTS")]
        FAILSAFE_PORT_A_WITH_SAFETY_DIGITAL_INPUTS = 4,

        [EnumMember(Value = @"FAILSAFE_PORT_B")]
        FAILSAFE_PORT_B = 5,

        [EnumMember(Value = @"WIRELESS_MASTER")]
        WIRELESS_MASTER = 6,

    }
}
