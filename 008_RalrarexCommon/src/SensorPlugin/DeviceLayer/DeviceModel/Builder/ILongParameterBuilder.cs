/*
 * Extends the parameter builder for long parameters with display settings (offset, factor, number
 * format and unit). It also holds references to other parameters that supply unit, factor, offset
 * and limits, which are chosen by type through the ICanSet interfaces.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    public interface ILongParameterBuilder : IDeviceParameterBuilder, IHaveTitle, IHaveNumericParameterProperties, IHaveOffset, IHaveFactor, IHaveNumberFormat, IHaveUnit, IHaveOffsetProvidingParameter, IHaveUnitProvidingParameter, IHaveFactorProvidingParameter, IHaveRangeProvidingParameter, IHaveLimiter, ICanSetUnitProvidingParameter, ICanSetFactorProvidingParameter, ICanSetLimiterProvidingParameter, ICanSetOffsetProvidingParameter
{
    List<DeviceState> States { get; set; }
}
}
