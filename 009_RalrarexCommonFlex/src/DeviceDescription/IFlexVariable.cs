/*
 * Sets out the settable contract every described variable shares: name, type, access, bit length,
 * limits, substitute states, description, visibility, unit and several flags. Most flags are left
 * out of JSON at false or 0.
 */
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ralrarex.Common.Flex.DeviceDescription
{
    public interface IFlexVariable
    {
        string Name { get; set; }

        DataType Type { get; set; }
        Access Access { get; set; }
        /// <summary>
        /// Nullable; ConfigBusVariable.ByteCount treats null as 0.
        /// </summary>
        int? BitLength { get; set; }

        object? LowLimit { get; set; }
        object? HighLimit { get; set; }
        List<SubstituteValue> States { get; set; }
        string? VariableDescription { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        bool CyclicUpdate { get; set; }
        VariableVisibility Visibility { get; set; }

        /// <summary>
        /// IgnoreAndPopulate with DefaultValue None means None is not written, and a missing Unit
        /// is read back as None.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(Unit.None)]
        Unit Unit { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        bool DeferredWrite { get; set; }

        /// <summary>
        /// 0 is skipped in JSON, so an unset order and an order of 0 look the same.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        int DeferredWriteOrder { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        bool IsIdentityVariable { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        bool IsConfigSuccessfulVariable { get; set; }
    }
}
