using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.Text.Json.Serialization;

namespace Ralrarex.Common.IoLink.JsonIntegration.NSwagGenerated.Generated
{
    [GeneratedCode("NJsonSchema", "13.17.0.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum PortConfigurationGetValidationAndBackup
    {
        [EnumMember(Value = @"NO_DEVICE_CHECK")]
        NO_DEVICE_CHECK = 0,

        [EnumMember(Value = @"TYPE_COMPATIBLE_DEVICE_V1.0")]
        TYPE_COMPATIBLE_DEVICE_V1_0 = 1,

        [EnumMember(Value = @"TYPE_COMPATIBLE_DEVICE_V1.1")]
        TYPE_COMPATIBLE_DEVICE_V1_1 = 2,

        [EnumMember(Value = @"TYPE_COMPATIBLE_DEVICE_V1.1_BACKUP_AND_RESTORE")]
        TYPE_COMPATIBLE_DEVICE_V1_1_BACKUP_AND_RESTORE = 3,

        [EnumMember(Value = @"TYPE_COMPATIBLE_DEVICE_V1.1_RESTORE")]
        TYPE_COMPATIBLE_DEVICE_V1_1_RESTORE = 4,

    }
}
