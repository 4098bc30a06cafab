/*
 * Parametrization variant of the local user interface doc, which leaves IsMonitoringDoc unset.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs;

public sealed class
    LocalUserInterfaceParametrizationDocViewModel(IDeviceModelManager deviceModelManager)
    : LocalUserInterfaceDocViewModelBase( deviceModelManager)
{
}
