using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.Text.Json.Serialization;

namespace Ralrarex.Common.IoLink.JsonIntegration.NSwagGenerated.Generated
{
    [GeneratedCode("NJsonSchema", "13.17.0.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum ConnectionStatus
    {
        [EnumMember(Value = @"CLIENT_INACTIVE")]
        CLIENT_INACTIVE = 0,

        [EnumMember(Value = @"CONNECTION_ACCEPTED")]
        CONNECTION_ACCEPTED = 1,

        [EnumMember(Value = @"UNACCEPTABLE_PROTOCOL_VERSION")]
        UNACCEPTABLE_PROTOCOL_VERSION = 2,

        [EnumMember(Value = @"IDENTIFIER_REJECTED")]
        IDENTIFIER_REJECTED = 3,

        [EnumMember(Value = @"SERVER_UNAVAILABLE")]
        SERVER_UNAVAILABLE = 4,

        [EnumMember(Value = @"BAD_USERNAME_OR_PASSWORD")]
        BAD_USERNAME_OR_PASSWORD = 5,

        [EnumMember(Value = @"NOT_AUTHORIZED")]
        NOT_AUTHORIZED = 6,

    }
}
