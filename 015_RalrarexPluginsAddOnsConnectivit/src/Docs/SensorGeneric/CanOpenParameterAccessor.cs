/*
 * Adapts a CANopen SDO service to IParameterAccessor: reads and writes go straight to the service,
 * and neither byte-ordering method changes the data. Only SdoAbortException is turned into
 * ParameterAccessFailedException, keeping its message, so callers catching that type see the SDO
 * abort text. Any other exception passes through unchanged.
 */
using Ralrarex.Common.Devices.CanOpen.Sdo;
using Ralrarex.Common.Devices.CanOpen.Variables;
using System;
using System.Linq;
using System.Threading.Tasks;


namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric
{
    public class CanOpenParameterAccessor : IParameterAccessor
    {
        /// <summary>
        /// Injected SDO channel; the constructor stores it without a null check.
        /// </summary>
        private readonly ISdoService _sdoService;

        public CanOpenParameterAccessor(ISdoService sdoService)
        {
            _sdoService = sdoService;
        }

        /// <summary>
        /// Awaits the SDO write inside the try, so a transfer abort is caught here and rewrapped.
        /// </summary>
        public async Task WriteParameter(int index, int subIndex, byte[] dataBytes)
        {
            try
            {
                await _sdoService.WriteIndexAsync(index, subIndex, dataBytes);
            }
            catch (SdoAbortException e)
            {
                throw new ParameterAccessFailedException(e.Message);
            }
        }

        /// <summary>
        /// Returns the raw SDO payload. The view model passes it through OrderBytesForDisplay
        /// before converting it.
        /// </summary>
        public async Task<byte[]> ReadParameter(int index, int subIndex)
        {
            try
            {
                return await _sdoService.ReadIndexAsync(index, subIndex);
            }
            catch (SdoAbortException e)
            {
                throw new ParameterAccessFailedException(e.Message);
            }
        }

        /// <summary>
        /// Every format is returned as received: SDO data is little-endian, the order in which the
        /// integer and float conversions read it.
        /// </summary>
        public byte[] OrderBytesForDisplay(byte[] bytes, DataFormatType dataFormatType)
        {
            // Any DataFormatType value not listed throws ArgumentOutOfRangeException instead of
            // being passed through.
            return dataFormatType switch
            {
                DataFormatType.Integer or
                DataFormatType.UInteger or
                DataFormatType.Float or
                DataFormatType.Hex or
                DataFormatType.Binary or
                DataFormatType.String => bytes,
                _ => throw new ArgumentOutOfRangeException(nameof(dataFormatType), dataFormatType, null)
            };
        }

        /// <summary>
        /// This mirrors OrderBytesForDisplay, so typed bytes go out in the order a read would
        /// return them.
        /// </summary>
        public byte[] OrderBytesForWrite(byte[] bytes, DataFormatType dataFormatType)
        {
            // Uses the same format list and exception as the display method. The two must stay in
            // step so read-back values match what was written.
            return dataFormatType switch
            {
                DataFormatType.Integer or
                DataFormatType.UInteger or
                DataFormatType.Float or
                DataFormatType.Hex or
                DataFormatType.Binary or
                DataFormatType.String => bytes,
                _ => throw new ArgumentOutOfRangeException(nameof(dataFormatType), dataFormatType, null)
            };
        }
    }
}
