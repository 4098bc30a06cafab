/*
 * Reads one IO-Link blob, chosen by the id given at construction, from an assigned sensor.
 * AssignDevice builds a BlobTransferApi on the sensor's port API and a BlobTransferHandler on top
 * of it. ReadBlobAsync then reads through that handler, logs any failure and returns an empty
 * array in its place.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.BlobTransfer;
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc
{
    public class BlobData : IBlobData
    {
        private static readonly ILogger Logger = Logger<BlobData>.Create();
        private readonly short _blobId;
        private BlobTransferHandler _blobHandler;

        public BlobData(short blobId, bool isLittleEndian)
        {
            _blobId = blobId;
            IsLittleEndian = isLittleEndian;
        }

        public bool IsLittleEndian { get; }
        public bool IsDeviceAssigned { get; private set; }

        public void AssignDevice(Devices.ISensor sensor)
        {
            // A sensor that is not an IIoLinkSensor, or that has no port or port API, ends in the
            // same exception, and the handler is left as it was.
            var portApi = (sensor as IIoLinkSensor)?.Port?.PortApi;
            if (portApi == null)
            {
                throw new InvalidDeviceException("No port or port API found");
            }

            var blobTransferApi = new BlobTransferApi(portApi);
            _blobHandler = new BlobTransferHandler(blobTransferApi);

            IsDeviceAssigned = true;
        }

        public void UnAssignDevice()
        {
            // Only clears the flag: the handler from the last AssignDevice is kept, and
            // ReadBlobAsync still reads through it.
            IsDeviceAssigned = false;
        }

        public async Task<byte[]> ReadBlobAsync()
        {
            if (_blobHandler == null)
            {
                // Before any AssignDevice there is no handler, and an empty array comes back
                // without logging.
                return Array.Empty<byte>();
            }

            try
            {
                return await _blobHandler.ReadBlobAsync(_blobId);
            }
            catch (BlobTransferException bte)
            {
                Logger.Error(bte, $"Unable to read Io-Link blob data: {_blobId}");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"There was a problem reading the blob data: {_blobId}");
            }

            // Callers cannot tell a failed read from an empty blob, since both give a zero-length
            // array.
            return Array.Empty<byte>();
        }
    }
}
