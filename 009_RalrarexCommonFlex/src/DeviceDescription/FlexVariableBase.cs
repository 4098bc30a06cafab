/*
 * Holds the settings shared by every description variable, which protocol subclasses extend with
 * their addresses. The parameterless constructor serves JSON loading, where setters fill each
 * property; the other builds a variable in code and turns an optional range into the two limits.
 */
using System.Collections.Generic;
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Flex.DeviceDescription
{
    /// <summary>
    /// What every variable of a device description holds; the protocol variables add their
    /// addresses. A range sets the low and high limits.
    /// </summary>
    public abstract class FlexVariableBase : IFlexVariable
    {
        /// <summary>
        /// Used by Newtonsoft.Json; the properties are filled from the description file.
        /// </summary>
        protected FlexVariableBase()
        {
        }

        /// <summary>
        /// Defaults give a non-cyclic, internal variable with no unit, states or description.
        /// </summary>
        protected FlexVariableBase(string name, DataType type, Access access, int? bitLength,
            FlexNumericRange? range = null, List<SubstituteValue>? states = null, string? variableDescription = null,
            bool cyclicUpdate = false, VariableVisibility visibility = VariableVisibility.Internal, Unit unit = Unit.None)
        {
            Name = name;
            Type = type;
            Access = access;
            BitLength = bitLength;
            // A null range leaves both limits null; otherwise its Min and Max are stored as
            // objects.
            LowLimit = range?.Min;
            HighLimit = range?.Max;
            States = states;
            VariableDescription = variableDescription;
            CyclicUpdate = cyclicUpdate;
            Visibility = visibility;
            Unit = unit;
        }

        public string Name { get; set; }
        public DataType Type { get; set; }
        public Access Access { get; set; }
        public int? BitLength { get; set; }
        public object? LowLimit { get; set; }
        public object? HighLimit { get; set; }
        public List<SubstituteValue> States { get; set; }
        public string? VariableDescription { get; set; }
        public bool CyclicUpdate { get; set; }
        public VariableVisibility Visibility { get; set; }
        public Unit Unit { get; set; }
        /// <summary>
        /// The constructor never sets these four, so code-built variables keep false and 0 unless
        /// set afterwards; only a description file or later assignment fills them.
        /// </summary>
        public bool DeferredWrite { get; set; }
        public int DeferredWriteOrder { get; set; }
        public bool IsIdentityVariable { get; set; }
        public bool IsConfigSuccessfulVariable { get; set; }
    }
}
