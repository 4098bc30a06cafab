/*
 * Adapts an IO-Link master port to IParameterAccessor. The port API calls are synchronous, so each
 * runs on a thread-pool task through Task.Run and is awaited, which keeps the caller's thread
 * free. Both IoLinkException and IoLinkMasterCommunicationException become
 * ParameterAccessFailedException with the same message; other exceptions pass through. Numeric
 * formats have their bytes reversed in both directions, while Hex, Binary and String keep the
 * order received.
 */
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Caliburn.Micro;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric
{
    public class IoLinkParameterAccessor : IParameterAccessor
    {
        /// <summary>
        /// Passed as the read-size argument on every ReadParameter call to the port API.
        /// </summary>
        public const int UnlimitedReadSize = -1;

        private readonly IPortApi _portApi;

        public IoLinkParameterAccessor(IPortApi portApi)
        {
            _portApi = portApi;
        }

        public async Task WriteParameter(int index, int subIndex, byte[] dataBytes)
        {
            try
            {
                await Task.Run(() => _portApi.WriteParameter(index, subIndex, dataBytes));
            }
            catch (IoLinkException e)
            {
                throw new ParameterAccessFailedException(e.Message);
            }
            catch (IoLinkMasterCommunicationException e)
            {
                throw new ParameterAccessFailedException(e.Message);
            }
        }

        public async Task<byte[]> ReadParameter(int index, int subIndex)
        {
            try
            {
                return await Task.Run(() => _portApi.ReadParameter(index, subIndex, UnlimitedReadSize));
            }
            catch (IoLinkException e)
            {
                throw new ParameterAccessFailedException(e.Message);
            }
            catch (IoLinkMasterCommunicationException e)
            {
                throw new ParameterAccessFailedException(e.Message);
            }
        }

        /// <summary>
        /// Reverses only for Integer, UInteger and Float, so received bytes 0x12 0x34 reach the
        /// numeric conversion as 0x34 0x12. Hex, Binary and String show the bytes in the order
        /// received, and unknown formats throw.
        /// </summary>
        public byte[] OrderBytesForDisplay(byte[] bytes, DataFormatType dataFormatType)
        {
            switch (dataFormatType)
            {
                case DataFormatType.Integer:
                case DataFormatType.UInteger:
                case DataFormatType.Float:
                    return bytes.Reverse().ToArray();
                case DataFormatType.Hex:
                case DataFormatType.Binary:
                case DataFormatType.String:
                    return bytes;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dataFormatType), dataFormatType, null);
            }
        }

        /// <summary>
        /// Applies the same reversal as OrderBytesForDisplay, so numeric bytes shown and then
        /// written back return in their received order. Unknown formats throw here as well.
        /// </summary>
        public byte[] OrderBytesForWrite(byte[] bytes, DataFormatType dataFormatType)
        {
            switch (dataFormatType)
            {
                case DataFormatType.Integer:
                case DataFormatType.UInteger:
                case DataFormatType.Float:
                    return bytes.Reverse().ToArray();
                case DataFormatType.Hex:
                case DataFormatType.Binary:
                case DataFormatType.String:
                    return bytes;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dataFormatType), dataFormatType, null);
            }
        }
    }
}
