/*
 * Holds whether a response carries a sub-code; Value forwards ResponseHasSubCode, and the factory
 * copies the flag onto the register item it reads before half-register writes.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.ModBus.MetaData
{
    public class ResponseHasSubCodeMetaData : IMetaData<bool>
    {
        public ResponseHasSubCodeMetaData(bool responseHasSubCode)
        {
            ResponseHasSubCode = responseHasSubCode;
        }

        public bool ResponseHasSubCode { get; }

        #region Implementation of IMetaData<out bool>

        /// <inheritdoc />
        public bool Value => ResponseHasSubCode;

        #endregion
    }
}
