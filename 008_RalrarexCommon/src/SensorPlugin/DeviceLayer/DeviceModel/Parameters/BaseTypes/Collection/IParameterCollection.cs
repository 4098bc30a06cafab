/*
 * A parameter group with indexed access. GetParameter is constrained to reference types.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;

public interface IParameterCollection
{
    IEnumerable<IDeviceParameter> Parameters { get; }
    T GetParameter<T>(int index) where T : class, IDeviceParameter;
}
