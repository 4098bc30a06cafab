using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.Text.Json.Serialization;

namespace Ralrarex.Common.IoLink.JsonIntegration.NSwagGenerated.Generated
{
    [GeneratedCode("NJsonSchema", "13.17.0.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum EventSeverity
    {
        [EnumMember(Value = @"EMERGENCY")]
        EMERGENCY = 0,

        [EnumMember(Value = @"ALERT")]
        ALERT = 1,

        [EnumMember(Value = @"CRITICAL")]
        CRITICAL = 2,

        [EnumMember(Value = @"ERROR")]
        ERROR = 3,

        [EnumMember(Value = @"WARNING")]
        WARNING = 4,

        [EnumMember(Value = @"NOTICE")]
        NOTICE = 5,

        [EnumMember(Value = @"INFO")]
        INFO = 6,

        [EnumMember(Value = @"DEBUG")]
        DEBUG = 7,

    }
}
