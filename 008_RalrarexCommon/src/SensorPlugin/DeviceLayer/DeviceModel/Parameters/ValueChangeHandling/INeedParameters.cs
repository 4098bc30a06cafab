/*
 * Lets an implementer be handed a sequence of device parameters through InjectParameters.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

public interface INeedParameters
{
    void InjectParameters(IEnumerable<IDeviceParameter> parameters);
}
