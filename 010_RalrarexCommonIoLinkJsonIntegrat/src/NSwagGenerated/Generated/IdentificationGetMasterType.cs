using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.Text.Json.Serialization;

namespace Ralrarex.Common.IoLink.JsonIntegration.NSwagGenerated.Generated
{
    [GeneratedCode("NJsonSchema", "13.17.0.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum IdentificationGetMasterType
    {
        [EnumMember(Value = @"Unspecific")]
        Unspecific = 0,

        [EnumMember(Value = @"Master acc. V1.0")]
        Master_acc__V1_0 = 1,

        [EnumMember(Value = @"Master acc. V1.1")]
        Master_acc__V1_1 = 2,

        [EnumMember(Value = @"Failsafe_Master")]
        Failsafe_Master = 3,

        [EnumMember(Value = @"Wireless_Master")]
        Wireless_Master = 4,

    }
}
