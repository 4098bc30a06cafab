/*
 * Holds a delegate that maps raw bytes to a string; it is stored once in the constructor and
 * returned as Value without ever being invoked here.
 */
using System;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.MetaData
{
    public class FlexVariableHandlingMetaData : IMetaData<Func<byte[], string>>
    {
        public FlexVariableHandlingMetaData(Func<byte[], string> handlerFunc)
        {
            Value = handlerFunc;
        }

        #region Implementation of IMetaData<out Func<byte[],string>>

        /// <inheritdoc />
        public Func<byte[], string> Value { get; }

        #endregion
    }
}
