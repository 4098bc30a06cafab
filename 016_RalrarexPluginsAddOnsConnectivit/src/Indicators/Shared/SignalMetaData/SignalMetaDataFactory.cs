/*
 * Chooses the metadata source for a signal by trying candidates in a fixed order and returning the
 * first whose IsValid is true. It tries custom metadata from the source itself, then MDC
 * descriptor metadata for signal sources, then IODD metadata, and finally returns
 * DefaultSignalMetaData when none is valid.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
using System.IO.Ports;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData
{
    public class SignalMetaDataFactory: ISignalMetaDataFactory
    {
        private readonly IIoddStandardUnits _ioddStandardUnits;

        public SignalMetaDataFactory(
            IVariableSyncManager variableSyncManager,
            IIoddStandardUnits ioddStandardUnits)
        {
            _variableSyncManager = variableSyncManager;
            _ioddStandardUnits = ioddStandardUnits;
        }

        private readonly IVariableSyncManager _variableSyncManager;

        public ISignalMetaData Create(IObservableContentSource source)
        {
            ISignalMetaData metaData = new CustomSignalMetaData(source);

            if (metaData.IsValid)
            {
                return metaData;
            }

            // A source that is not a signal source skips this step; metaData still holds the
            // invalid custom result, so the next check falls through.
            if (source is ISignalContentSource signalSource)
            {
                metaData = new MdcDescriptorSignalMetaData(GetSyncEngine(signalSource), signalSource, _ioddStandardUnits);
            }

            if (metaData.IsValid)
            {
                return metaData;
            }

            metaData = new IoddSignalMetaData(source);

            if (metaData.IsValid)
            {
                return metaData;
            }



            return new DefaultSignalMetaData();
        }

        private IVariableSyncEngine? GetSyncEngine(ISignalContentSource signalSource)
        {
            // Only IO-Link sensors have a sync engine; for any other sensor, null is passed on to
            // the descriptor metadata.
            if (signalSource.GetSensor() is not IIoLinkSensor sensor)
            {
                return null;
            }

            return this._variableSyncManager.GetSyncEngine(sensor);
        }
    }
}
