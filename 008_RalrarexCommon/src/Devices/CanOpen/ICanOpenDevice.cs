using System;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen.Lss;
using Ralrarex.Common.Devices.CanOpen.Pdo;
using Ralrarex.Common.Devices.CanOpen.Safety;
using Ralrarex.Common.Import.CanOpen;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// A connected CANopen device and the services to talk to it at its node ID.
/// </summary>
public interface ICanOpenDevice : ICanSensor<ICanOpenDeviceConfiguration>
{
    INmtService NmtService { get; }

    IEmcyService EmcyService { get; }

    /// <summary>
    /// Null when the device offers no LSS.
    /// </summary>
    ILssService LssService { get; }

    IDeviceStorageHandler StorageHandler { get; }

    IPdoConfigurationService PdoConfigurationService { get; }

    IObservable<ICanOpenEvent> ServiceTrace { get; }

    /// <summary>
    /// The description (EDS) the device was matched with.
    /// </summary>
    IDeviceDescription Eds { get; }

    ISrdoService SrdoService { get; }
}
