/*
 * Attaches a VariableVisibility value to an item as metadata; the value is fixed in the
 * constructor and exposed unchanged through the read-only Value property.
 */
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.MetaData
{
    public class VariableVisibilityMetaData : IMetaData<VariableVisibility>
    {
        public VariableVisibilityMetaData(VariableVisibility value)
        {
            Value = value;
        }

        #region Implementation of IMetaData<out VariableVisibility>

        /// <inheritdoc />
        public VariableVisibility Value { get; }

        #endregion
    }
}
