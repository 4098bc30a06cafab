/*
 * Attaches a VariableAddressInfo to an item as metadata; the value is set once in the constructor
 * and returned unchanged through the read-only Value.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.MetaData
{
    public class VariableAddressInfoMetaData : IMetaData<VariableAddressInfo>
    {
        public VariableAddressInfoMetaData(VariableAddressInfo variableAddressInfo)
        {
            Value = variableAddressInfo;
        }

        #region Implementation of IMetaData<out VariableAddressInfo>

        /// <inheritdoc />
        public VariableAddressInfo Value { get; }

        #endregion
    }
}
