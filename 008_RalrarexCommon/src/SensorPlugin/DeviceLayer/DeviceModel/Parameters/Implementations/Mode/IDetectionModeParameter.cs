/*
 * Adds to a long-valued mode parameter a way to list the states that support teaching, returned as
 * untyped Enum values.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode
{
    public interface IDetectionModeParameter : ILongParameter
    {
        IEnumerable<Enum> GetTeachSupportingStates();
    }
}
