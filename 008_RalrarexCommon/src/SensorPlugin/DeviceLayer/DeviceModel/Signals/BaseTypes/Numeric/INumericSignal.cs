/*
 * Numeric process-data signal assembled from the shared property contracts: unit, number format,
 * factor, offset and range, the parameters that provide unit, factor and number format, and a
 * parameter-based converter, plus its own typed Signaled event.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric
{
    public interface INumericSignal : IDevicePdiSignal, IHaveUnit, IHaveNumberFormat, IHaveFactor, IHaveOffset,
                                      IHaveRangeLimit, IHaveUnitProvidingParameter, IHaveFactorProvidingParameter,
                                      IHaveNumberFormatProvidingParameter, IHaveParameterBasedNumericConverter
    {
        event EventHandler<NumericSignaledEventArgs> Signaled;
    }
}
